// Stand-in for the FMOD for Unity integration (FMODUnity): the runtime manager, event references, emitters and triggers; nothing sounds.
using System;
using System.Collections.Generic;
using System.Linq;
using FMOD;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    /// <summary>Names an event by id and path.</summary>
    [Serializable]
    public struct EventReference
    {
        public FMOD.GUID Guid;
        public string Path;

        public bool IsNull => Guid.IsNull && string.IsNullOrEmpty(Path);

        public static EventReference Find(string path)
        {
            return new EventReference { Path = path };
        }

        public override string ToString() => string.IsNullOrEmpty(Path) ? Guid.ToString() : Path;
    }

    /// <summary>Engine moments on which emitters and triggers act.</summary>
    public enum EmitterGameEvent
    {
        None,
        ObjectStart,
        ObjectDestroy,
        TriggerEnter,
        TriggerExit,
        TriggerEnter2D,
        TriggerExit2D,
        CollisionEnter,
        CollisionExit,
        CollisionEnter2D,
        CollisionExit2D,
        ObjectEnable,
        ObjectDisable,
        ObjectMouseEnter,
        ObjectMouseExit,
        ObjectMouseDown,
        ObjectMouseUp,
    }

    /// <summary>Moments on which a bank loader acts.</summary>
    public enum LoaderGameEvent
    {
        None,
        ObjectStart,
        ObjectDestroy,
        TriggerEnter,
        TriggerExit,
        TriggerEnter2D,
        TriggerExit2D,
        ObjectEnable,
        ObjectDisable,
    }

    /// <summary>When an emitter hands its parameters to its instance.</summary>
    public enum EventInstanceUpdateOption
    {
        UPDATE_PARAMETER_ON_PLAY,
        UPDATE_PARAMETER_REAL_TIME,
    }

    /// <summary>Marks a string field as an event path.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EventRefAttribute : Attribute
    {
        public string MigrateTo;
    }

    /// <summary>Marks a string field as a parameter name.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ParamRefAttribute : Attribute
    {
    }

    /// <summary>Marks a string field as a bank name.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BankRefAttribute : Attribute
    {
    }

    /// <summary>A parameter name and value an emitter hands to its instance.</summary>
    [Serializable]
    public class ParamRef
    {
        public string Name;
        public float Value;
        public PARAMETER_ID ID;
    }

    /// <summary>Thrown when an event is asked for that no bank holds.</summary>
    public class EventNotFoundException : Exception
    {
        public FMOD.GUID Guid;
        public string Path;

        public EventNotFoundException(string path)
            : base("[FMOD] Event not found: " + path)
        {
            Path = path;
        }

        public EventNotFoundException(FMOD.GUID guid)
            : base("[FMOD] Event not found: " + guid)
        {
            Guid = guid;
        }

        public EventNotFoundException(EventReference eventReference)
            : base("[FMOD] Event not found: " + eventReference)
        {
            Guid = eventReference.Guid;
            Path = eventReference.Path;
        }
    }

    /// <summary>Thrown when a bank fails to load.</summary>
    public class BankLoadException : Exception
    {
        public string Path;
        public RESULT Result;

        public BankLoadException(string path, RESULT result)
            : base("[FMOD] Could not load bank '" + path + "': " + result)
        {
            Path = path;
            Result = result;
        }
    }

    /// <summary>Conversions between the engine's and FMOD's vectors and attributes.</summary>
    public static class RuntimeUtils
    {
        public static VECTOR ToFMODVector(this Vector3 vec)
        {
            return new VECTOR { x = vec.x, y = vec.y, z = vec.z };
        }

        public static Vector3 ToVector3(this VECTOR vec)
        {
            return new Vector3(vec.x, vec.y, vec.z);
        }

        public static ATTRIBUTES_3D To3DAttributes(this Vector3 pos)
        {
            return new ATTRIBUTES_3D
            {
                position = pos.ToFMODVector(),
                forward = Vector3.forward.ToFMODVector(),
                up = Vector3.up.ToFMODVector(),
            };
        }

        public static ATTRIBUTES_3D To3DAttributes(this Transform transform)
        {
            return new ATTRIBUTES_3D
            {
                position = transform.position.ToFMODVector(),
                forward = transform.forward.ToFMODVector(),
                up = transform.up.ToFMODVector(),
            };
        }

        public static ATTRIBUTES_3D To3DAttributes(this GameObject go)
        {
            return go.transform.To3DAttributes();
        }
    }

    /// <summary>A global parameter as the runtime manager knows it: its id and last value.</summary>
    public class GlobalParameter
    {
        public PARAMETER_ID ParameterID;
        public float Value;
    }

    /// <summary>
    /// The integration's entry point: systems, instances, one-shots and banks. Events are not read
    /// from banks here, so every path names an event whose instances only keep their state.
    /// </summary>
    public class RuntimeManager : MonoBehaviour
    {
        private static readonly List<KeyValuePair<EventInstance, Transform>> attached = new List<KeyValuePair<EventInstance, Transform>>();
        private static readonly Dictionary<string, GlobalParameter> globalParameterByID = new Dictionary<string, GlobalParameter>();
        private static bool muted;
        private static bool paused;

        static RuntimeManager()
        {
            // Like the integration's own update: attached instances follow their transforms each frame.
            Engine.LateUpdated += UpdateAttachedInstances;
            Engine.Resetting += () => attached.Clear();
            FMOD.Studio.System.GlobalParameterSet += (name, value) =>
            {
                if (!globalParameterByID.TryGetValue(name, out GlobalParameter parameter))
                {
                    new FMOD.Studio.System(new IntPtr(1)).getParameterDescriptionByName(name, out PARAMETER_DESCRIPTION description);
                    parameter = new GlobalParameter { ParameterID = description.id };
                    globalParameterByID[name] = parameter;
                }
                parameter.Value = value;
            };
        }

        public static FMOD.Studio.System StudioSystem => new FMOD.Studio.System(new IntPtr(1));

        public static FMOD.System CoreSystem => new FMOD.System(new IntPtr(1));

        /// <summary>The global parameters set so far, by name.</summary>
        public static Dictionary<string, GlobalParameter> GlobalParameterByID => globalParameterByID;

        /// <summary>
        /// Fixed at true in this stub; in FMOD for Unity this reports whether the runtime manager
        /// has initialized its systems.
        /// </summary>
        public static bool IsInitialized => true;

        /// <summary>
        /// Always true here, whereas FMOD for Unity reports false while banks it was asked to load
        /// are still loading.
        /// </summary>
        public static bool HaveAllBanksLoaded => true;

        public static bool IsMuted => muted;

        public static EventInstance CreateInstance(EventReference eventReference)
        {
            return GetEventDescription(eventReference).createInstance(out EventInstance instance) == RESULT.OK ? instance : default;
        }

        public static EventInstance CreateInstance(string path)
        {
            return CreateInstance(new EventReference { Path = path });
        }

        public static EventInstance CreateInstance(FMOD.GUID guid)
        {
            return CreateInstance(new EventReference { Guid = guid });
        }

        public static EventInstance CreateInstance(System.Guid guid)
        {
            return CreateInstance(new EventReference { Guid = guid });
        }

        /// <summary>
        /// Here only a null reference throws and the lookup's result is ignored; FMOD for Unity
        /// throws EventNotFoundException whenever the lookup fails.
        /// </summary>
        public static EventDescription GetEventDescription(EventReference eventReference)
        {
            if (eventReference.IsNull)
            {
                throw new EventNotFoundException(eventReference);
            }
            FMOD.Studio.System system = StudioSystem;
            EventDescription description;
            if (!string.IsNullOrEmpty(eventReference.Path))
            {
                system.getEvent(eventReference.Path, out description);
            }
            else
            {
                system.getEventByID(eventReference.Guid, out description);
            }
            return description;
        }

        public static EventDescription GetEventDescription(string path)
        {
            return GetEventDescription(new EventReference { Path = path });
        }

        public static EventDescription GetEventDescription(FMOD.GUID guid)
        {
            return GetEventDescription(new EventReference { Guid = guid });
        }

        /// <summary>As FMOD does, an event that can't be found logs a warning and plays nothing.</summary>
        public static void PlayOneShot(EventReference eventReference, Vector3 position = default)
        {
            EventInstance instance;
            try
            {
                instance = CreateInstance(eventReference);
            }
            catch (EventNotFoundException e)
            {
                Debug.LogWarning("[FMOD] " + e.Message);
                return;
            }
            instance.set3DAttributes(position.To3DAttributes());
            instance.start();
            instance.release();
        }

        public static void PlayOneShot(string path, Vector3 position = default)
        {
            PlayOneShot(new EventReference { Path = path }, position);
        }

        public static void PlayOneShot(FMOD.GUID guid, Vector3 position = default)
        {
            PlayOneShot(new EventReference { Guid = guid }, position);
        }

        public static void PlayOneShotAttached(EventReference eventReference, GameObject gameObject)
        {
            EventInstance instance = CreateInstance(eventReference);
            AttachInstanceToGameObject(instance, gameObject.transform);
            instance.start();
            instance.release();
        }

        public static void PlayOneShotAttached(string path, GameObject gameObject)
        {
            PlayOneShotAttached(new EventReference { Path = path }, gameObject);
        }

        public static void PlayOneShotAttached(FMOD.GUID guid, GameObject gameObject)
        {
            PlayOneShotAttached(new EventReference { Guid = guid }, gameObject);
        }

        /// <summary>Places the instance at the transform; the pairing is kept until detached.</summary>
        public static void AttachInstanceToGameObject(EventInstance instance, Transform transform)
        {
            attached.RemoveAll(p => p.Key.handle == instance.handle || !p.Key.isValid());
            attached.Add(new KeyValuePair<EventInstance, Transform>(instance, transform));
            instance.set3DAttributes(transform.To3DAttributes());
        }

        public static void AttachInstanceToGameObject(EventInstance instance, GameObject gameObject)
        {
            AttachInstanceToGameObject(instance, gameObject.transform);
        }

        private static void UpdateAttachedInstances()
        {
            attached.RemoveAll(p => !p.Key.isValid() || p.Value == null);
            foreach (KeyValuePair<EventInstance, Transform> pair in attached)
            {
                pair.Key.set3DAttributes(pair.Value.To3DAttributes());
            }
        }

        public static void DetachInstanceFromGameObject(EventInstance instance)
        {
            attached.RemoveAll(p => p.Key.handle == instance.handle);
        }

        public static Bus GetBus(string path)
        {
            StudioSystem.getBus(path, out Bus bus);
            return bus;
        }

        public static VCA GetVCA(string path)
        {
            StudioSystem.getVCA(path, out VCA vca);
            return vca;
        }

        /// <summary>
        /// loadSamples is ignored in this stub; in FMOD for Unity it also loads the bank's sample
        /// data.
        /// </summary>
        public static void LoadBank(string bankName, bool loadSamples = false)
        {
            FMOD.Studio.System.LoadBank(bankName);
        }

        /// <summary>
        /// Unloads at once here; FMOD for Unity keeps a load count per bank and unloads only when
        /// that count falls to zero.
        /// </summary>
        public static void UnloadBank(string bankName)
        {
            if (StudioSystem.getBank(bankName, out Bank bank) == RESULT.OK)
            {
                bank.unload();
            }
        }

        public static bool HasBankLoaded(string bankName)
        {
            return StudioSystem.getBank(bankName, out _) == RESULT.OK;
        }

        /// <summary>
        /// Always false here; FMOD for Unity reports whether any loaded bank is still loading
        /// sample data.
        /// </summary>
        public static bool AnySampleDataLoading()
        {
            return false;
        }

        /// <summary>
        /// Returns at once in this stub; FMOD for Unity blocks until all sample data has loaded.
        /// </summary>
        public static void WaitForAllSampleLoading()
        {
        }

        public static void MuteAllEvents(bool muted)
        {
            RuntimeManager.muted = muted;
            GetBus("bus:/").setMute(muted);
        }

        public static void PauseAllEvents(bool paused)
        {
            RuntimeManager.paused = paused;
            GetBus("bus:/").setPaused(paused);
        }

        public static void SetListenerLocation(GameObject gameObject, GameObject attenuationObject = null)
        {
            SetListenerLocation(0, gameObject, attenuationObject);
        }

        /// <summary>
        /// attenuationObject is ignored here; FMOD for Unity passes its position as the listener's
        /// attenuation position.
        /// </summary>
        public static void SetListenerLocation(int listenerIndex, GameObject gameObject, GameObject attenuationObject = null)
        {
            StudioSystem.setListenerAttributes(listenerIndex, gameObject.To3DAttributes());
        }
    }

    /// <summary>
    /// Plays an event from a game object: on the configured engine moments, or when told. The
    /// instance keeps the emitter's parameters; nothing sounds.
    /// </summary>
    public class StudioEventEmitter : MonoBehaviour
    {
        public EventReference EventReference;
        [Obsolete("Use the EventReference field instead")]
        public string Event = "";
        public EmitterGameEvent PlayEvent = EmitterGameEvent.None;
        public EmitterGameEvent StopEvent = EmitterGameEvent.None;
        public bool AllowFadeout = true;
        public bool TriggerOnce;
        public bool Preload;
        public bool NonRigidbodyVelocity;
        public ParamRef[] Params = new ParamRef[0];
        public bool OverrideAttenuation;
        public bool OverrideMinDistance;
        public bool OverrideMaxDistance;
        public float MinimumDistance = -1f;
        public float MaximumDistance = -1f;
        public EventInstanceUpdateOption ParameterUpdateOption = EventInstanceUpdateOption.UPDATE_PARAMETER_ON_PLAY;
        public string CollisionTag = "";

        private EventInstance instance;
        private EventDescription eventDescription;
        private float volumeScale = 1f;
        private bool hasTriggered;
        private readonly List<ParamRef> cachedParams = new List<ParamRef>();

        /// <summary>Emitters that are playing now.</summary>
        public static List<StudioEventEmitter> activeEmitters = new List<StudioEventEmitter>();

        public EventDescription EventDescription
        {
            get
            {
                Lookup();
                return eventDescription;
            }
        }

        public EventInstance EventInstance
        {
            get => instance;
            set => instance = value;
        }

        /// <summary>A volume factor on top of the instance's own.</summary>
        public float VolumeScale
        {
            get => volumeScale;
            set
            {
                volumeScale = value;
                if (instance.isValid())
                {
                    instance.setVolume(value);
                }
            }
        }

        public bool IsActive { get; private set; }

        public void Lookup()
        {
            if (!eventDescription.isValid() && !EventReference.IsNull)
            {
                eventDescription = RuntimeManager.GetEventDescription(EventReference);
            }
        }

        protected virtual void Start()
        {
            HandleGameEvent(EmitterGameEvent.ObjectStart);
        }

        protected virtual void OnEnable()
        {
            HandleGameEvent(EmitterGameEvent.ObjectEnable);
        }

        protected virtual void OnDisable()
        {
            HandleGameEvent(EmitterGameEvent.ObjectDisable);
        }

        protected virtual void OnDestroy()
        {
            HandleGameEvent(EmitterGameEvent.ObjectDestroy);
            if (instance.isValid())
            {
                instance.release();
            }
            activeEmitters.Remove(this);
        }

        /// <summary>
        /// In this stub only start, enable, disable and destroy reach here; FMOD for Unity also
        /// routes trigger, collision and mouse moments, filtered by CollisionTag.
        /// </summary>
        protected void HandleGameEvent(EmitterGameEvent gameEvent)
        {
            if (PlayEvent == gameEvent)
            {
                Play();
            }
            if (StopEvent == gameEvent)
            {
                Stop();
            }
        }

        public void Play()
        {
            if (TriggerOnce && hasTriggered)
            {
                return;
            }
            if (!instance.isValid())
            {
                if (EventReference.IsNull)
                {
                    return;
                }
                Lookup();
                eventDescription.createInstance(out instance);
            }
            foreach (ParamRef param in Params)
            {
                instance.setParameterByName(param.Name, param.Value);
            }
            foreach (ParamRef param in cachedParams)
            {
                instance.setParameterByName(param.Name, param.Value);
            }
            instance.setVolume(volumeScale);
            // The position is set once here, not attached to the transform as FMOD for Unity does
            // for 3D events, so the instance does not follow the object; the attenuation overrides
            // are not applied either.
            instance.set3DAttributes(transform.To3DAttributes());
            instance.start();
            hasTriggered = true;
            IsActive = true;
            if (!activeEmitters.Contains(this))
            {
                activeEmitters.Add(this);
            }
        }

        /// <summary>Starts a fresh instance of the event that is released at once.</summary>
        public void PlayOneShot()
        {
            if (EventReference.IsNull)
            {
                return;
            }
            RuntimeManager.PlayOneShot(EventReference, transform.position);
        }

        public void Stop()
        {
            IsActive = false;
            activeEmitters.Remove(this);
            cachedParams.Clear();
            if (instance.isValid())
            {
                instance.stop(AllowFadeout ? STOP_MODE.ALLOWFADEOUT : STOP_MODE.IMMEDIATE);
                instance.release();
                if (!AllowFadeout)
                {
                    instance.clearHandle();
                }
            }
        }

        public bool IsPlaying()
        {
            if (instance.isValid())
            {
                instance.getPlaybackState(out PLAYBACK_STATE state);
                return state != PLAYBACK_STATE.STOPPED;
            }
            return false;
        }

        public void SetParameter(string name, float value, bool ignoreseekspeed = false)
        {
            ParamRef cached = cachedParams.Find(p => p.Name == name);
            if (cached == null)
            {
                cached = new ParamRef { Name = name, ID = PARAMETER_IDFor(name) };
                cachedParams.Add(cached);
            }
            cached.Value = value;
            if (instance.isValid())
            {
                instance.setParameterByName(name, value, ignoreseekspeed);
            }
        }

        public void SetParameter(PARAMETER_ID id, float value, bool ignoreseekspeed = false)
        {
            string name = id.Name;
            if (name != null)
            {
                SetParameter(name, value, ignoreseekspeed);
            }
        }

        /// <summary>Moves the playing instance to a timeline position in milliseconds.</summary>
        public void SetTimelinePosition(int position)
        {
            if (instance.isValid())
            {
                instance.setTimelinePosition(position);
            }
        }

        private static PARAMETER_ID PARAMETER_IDFor(string name)
        {
            new EventDescription().getParameterDescriptionByName(name, out PARAMETER_DESCRIPTION description);
            return description.id;
        }
    }

    /// <summary>Sets a global parameter on the configured engine moment, or when its value is set.</summary>
    public class StudioGlobalParameterTrigger : MonoBehaviour
    {
        [ParamRef]
        public string Parameter;
        public EmitterGameEvent TriggerEvent;
        [SerializeField]
        private float value;
        private bool playOnNextInterval;
        private PARAMETER_DESCRIPTION parameterDescription;

        public PARAMETER_DESCRIPTION ParameterDescription
        {
            get
            {
                if (parameterDescription.id.IsInvalid())
                {
                    RuntimeManager.StudioSystem.getParameterDescriptionByName(Parameter, out parameterDescription);
                }
                return parameterDescription;
            }
        }

        /// <summary>The value; setting it hands it to the global parameter at once.</summary>
        public float Value
        {
            get => value;
            set
            {
                this.value = value;
                TriggerParameters();
            }
        }

        protected virtual void Start()
        {
            HandleGameEvent(EmitterGameEvent.ObjectStart);
        }

        protected virtual void OnEnable()
        {
            HandleGameEvent(EmitterGameEvent.ObjectEnable);
        }

        protected virtual void OnDisable()
        {
            HandleGameEvent(EmitterGameEvent.ObjectDisable);
        }

        protected void HandleGameEvent(EmitterGameEvent gameEvent)
        {
            if (TriggerEvent == gameEvent)
            {
                TriggerParameters();
            }
        }

        public void TriggerParameters()
        {
            if (!string.IsNullOrEmpty(Parameter))
            {
                RuntimeManager.StudioSystem.setParameterByName(Parameter, value);
            }
        }

        /// <summary>Hands the current value to the global parameter.</summary>
        public void setPlayerHpParam()
        {
            TriggerParameters();
            playOnNextInterval = false;
        }

        /// <summary>Makes the next hand-over happen even if nothing changed.</summary>
        public void ensurePlayOnNextInterval()
        {
            playOnNextInterval = true;
        }
    }

    /// <summary>Hands the emitters' parameters to their instances on the configured engine moment.</summary>
    public class StudioParameterTrigger : MonoBehaviour
    {
        [Serializable]
        public class EmitterRef
        {
            public StudioEventEmitter Target;
            public ParamRef[] Params;
        }

        public EmitterRef[] Emitters = new EmitterRef[0];
        public EmitterGameEvent TriggerEvent;

        /// <summary>
        /// Only ObjectStart is acted on here; in FMOD for Unity this trigger answers every
        /// configured moment.
        /// </summary>
        protected virtual void Start()
        {
            if (TriggerEvent == EmitterGameEvent.ObjectStart)
            {
                TriggerParameters();
            }
        }

        public void TriggerParameters()
        {
            foreach (EmitterRef emitter in Emitters)
            {
                if (emitter.Target == null)
                {
                    continue;
                }
                foreach (ParamRef param in emitter.Params)
                {
                    emitter.Target.SetParameter(param.Name, param.Value);
                }
            }
        }
    }

    /// <summary>Where the player hears from; the enabled listeners are listed.</summary>
    public class StudioListener : MonoBehaviour
    {
        /// <summary>The enabled listeners.</summary>
        public static List<StudioListener> Listeners = new List<StudioListener>();

        public GameObject attenuationObject;
        public int ListenerNumber = -1;

        /// <summary>The parameter this listener drives; cleared while it is detached.</summary>
        public string parameter;

        /// <summary>The parameter name that <see cref="parameter"/> is put back to.</summary>
        public string parameterName;

        public static int ListenerCount => Listeners.Count;

        protected virtual void OnEnable()
        {
            if (!Listeners.Contains(this))
            {
                Listeners.Add(this);
            }
            ListenerNumber = Listeners.IndexOf(this);
            SetListenerLocation();
        }

        protected virtual void OnDisable()
        {
            Listeners.Remove(this);
            ListenerNumber = -1;
        }

        protected virtual void Update()
        {
            if (ListenerNumber >= 0)
            {
                SetListenerLocation();
            }
        }

        private void SetListenerLocation()
        {
            RuntimeManager.SetListenerLocation(Math.Max(ListenerNumber, 0), gameObject, attenuationObject);
        }
    }
}
