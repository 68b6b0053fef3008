// Stand-in for the FMOD Studio API (FMOD.Studio): event instances keep their parameters, playback state and callbacks; nothing sounds;
// a started instance runs on the frame loop (FMOD.Playback.cs) and stops at its event's length (0: it loops).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace FMOD.Studio
{
    /// <summary>Where an event instance is in its life.</summary>
    public enum PLAYBACK_STATE
    {
        PLAYING,
        SUSTAINING,
        STOPPED,
        STARTING,
        STOPPING,
    }

    /// <summary>How an instance stops.</summary>
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE,
    }

    /// <summary>Loading state of a bank or of sample data.</summary>
    public enum LOADING_STATE
    {
        UNLOADING,
        UNLOADED,
        LOADING,
        LOADED,
        ERROR,
    }

    /// <summary>Kinds of event callback; a mask when registering.</summary>
    [Flags]
    public enum EVENT_CALLBACK_TYPE : uint
    {
        CREATED = 0x00000001,
        DESTROYED = 0x00000002,
        STARTING = 0x00000004,
        STARTED = 0x00000008,
        RESTARTED = 0x00000010,
        STOPPED = 0x00000020,
        START_FAILED = 0x00000040,
        CREATE_PROGRAMMER_SOUND = 0x00000080,
        DESTROY_PROGRAMMER_SOUND = 0x00000100,
        PLUGIN_CREATED = 0x00000200,
        PLUGIN_DESTROYED = 0x00000400,
        TIMELINE_MARKER = 0x00000800,
        TIMELINE_BEAT = 0x00001000,
        SOUND_PLAYED = 0x00002000,
        SOUND_STOPPED = 0x00004000,
        REAL_TO_VIRTUAL = 0x00008000,
        VIRTUAL_TO_REAL = 0x00010000,
        START_EVENT_COMMAND = 0x00020000,
        NESTED_TIMELINE_BEAT = 0x00040000,
        ALL = 0xFFFFFFFF,
    }

    /// <summary>Kinds of parameter.</summary>
    public enum PARAMETER_TYPE
    {
        GAME_CONTROLLED,
        AUTOMATIC_DISTANCE,
        AUTOMATIC_EVENT_CONE_ANGLE,
        AUTOMATIC_EVENT_ORIENTATION,
        AUTOMATIC_DIRECTION,
        AUTOMATIC_ELEVATION,
        AUTOMATIC_LISTENER_ORIENTATION,
        AUTOMATIC_SPEED,
        AUTOMATIC_SPEED_ABSOLUTE,
        AUTOMATIC_DISTANCE_NORMALIZED,
        MAX
    }

    /// <summary>Parameter flags.</summary>
    [Flags]
    public enum PARAMETER_FLAGS : uint
    {
        READONLY = 0x00000001,
        AUTOMATIC = 0x00000002,
        GLOBAL = 0x00000004,
        DISCRETE = 0x00000008,
        LABELED = 0x00000010,
    }

    public delegate RESULT EVENT_CALLBACK(EVENT_CALLBACK_TYPE type, IntPtr @event, IntPtr parameters);

    /// <summary>
    /// A parameter's id. This stand-in numbers parameter names in the order they are first asked for,
    /// so one name always has one id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PARAMETER_ID : IEquatable<PARAMETER_ID>
    {
        public uint data1;
        public uint data2;

        private static readonly List<string> names = new List<string>();

        internal static PARAMETER_ID ForName(string name)
        {
            int index = names.IndexOf(name);
            if (index < 0)
            {
                names.Add(name);
                index = names.Count - 1;
            }
            return new PARAMETER_ID { data1 = (uint)index + 1, data2 = (uint)(name ?? string.Empty).GetHashCode() };
        }

        internal string Name => data1 > 0 && data1 <= names.Count ? names[(int)data1 - 1] : null;

        public bool IsInvalid() => data1 == 0 && data2 == 0;

        public bool Equals(PARAMETER_ID other) => data1 == other.data1 && data2 == other.data2;

        public override bool Equals(object obj) => obj is PARAMETER_ID other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(data1, data2);

        public static bool operator ==(PARAMETER_ID a, PARAMETER_ID b) => a.Equals(b);

        public static bool operator !=(PARAMETER_ID a, PARAMETER_ID b) => !a.Equals(b);
    }

    /// <summary>A parameter as described by an event or the system.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PARAMETER_DESCRIPTION
    {
        public string name;
        public PARAMETER_ID id;
        public float minimum;
        public float maximum;
        public float defaultvalue;
        public PARAMETER_TYPE type;
        public PARAMETER_FLAGS flags;
        public GUID guid;

        internal static PARAMETER_DESCRIPTION ForName(string name, PARAMETER_FLAGS flags)
        {
            return new PARAMETER_DESCRIPTION { name = name, id = PARAMETER_ID.ForName(name), flags = flags };
        }
    }

    /// <summary>What a TIMELINE_MARKER callback's parameters point to.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TIMELINE_MARKER_PROPERTIES
    {
        public IntPtr name;
        public int position;
    }

    internal sealed class InstanceState
    {
        public EventDescription Description;
        public readonly Dictionary<string, float> Parameters = new Dictionary<string, float>();
        public PLAYBACK_STATE State = PLAYBACK_STATE.STOPPED;
        public bool Paused;
        public float Volume = 1f;
        public float Pitch = 1f;
        public int TimelinePosition;
        public ATTRIBUTES_3D Attributes;
        public EVENT_CALLBACK Callback;
        public EVENT_CALLBACK_TYPE CallbackMask;
        public IntPtr UserData;
        public bool Released;
    }

    /// <summary>A playing (or ready) instance of an event: keeps what it is told; nothing sounds.</summary>
    public struct EventInstance
    {
        public IntPtr handle;

        public EventInstance(IntPtr ptr)
        {
            handle = ptr;
        }

        /// <summary>Instances that exist now, for the bus and system calls that reach all of them.</summary>
        internal static readonly List<IntPtr> Live = new List<IntPtr>();

        internal static EventInstance Create(EventDescription description)
        {
            InstanceState state = new InstanceState { Description = description };
            EventInstance instance = new EventInstance(Handles.New(state));
            Live.Add(instance.handle);
            Playback.Track();
            return instance;
        }

        /// <summary>Moves a playing instance's timeline on; at its event's length (not 0) it stops, with SOUND_STOPPED and STOPPED.</summary>
        internal void Advance(int milliseconds)
        {
            InstanceState state = State;
            if (state == null || state.State != PLAYBACK_STATE.PLAYING || state.Paused)
            {
                return;
            }
            state.TimelinePosition += milliseconds;
            state.Description.getLength(out int length);
            if (length > 0 && state.TimelinePosition >= length)
            {
                state.TimelinePosition = length;
                Raise(state, EVENT_CALLBACK_TYPE.SOUND_STOPPED);
                stop(STOP_MODE.IMMEDIATE);
            }
        }

        private InstanceState State => Handles.TryGet(handle, out InstanceState state) ? state : null;

        private RESULT With(Action<InstanceState> action)
        {
            InstanceState state = State;
            if (state == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            action(state);
            return RESULT.OK;
        }

        private void Raise(InstanceState state, EVENT_CALLBACK_TYPE type)
        {
            if (state.Callback != null && (state.CallbackMask & type) != 0)
            {
                state.Callback(type, handle, IntPtr.Zero);
            }
        }

        public bool isValid() => State != null;

        public bool hasHandle() => handle != IntPtr.Zero;

        public void clearHandle()
        {
            handle = IntPtr.Zero;
        }

        public RESULT start()
        {
            InstanceState state = State;
            if (state == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            bool restart = state.State == PLAYBACK_STATE.PLAYING;
            state.State = PLAYBACK_STATE.STARTING;
            state.TimelinePosition = 0;
            // STARTING (or RESTARTED) and STARTED both fire synchronously inside start, and the
            // state is PLAYING on return. In FMOD the start is queued, the state reads STARTING
            // until the next update, and the callbacks fire from update.
            Raise(state, restart ? EVENT_CALLBACK_TYPE.RESTARTED : EVENT_CALLBACK_TYPE.STARTING);
            state.State = PLAYBACK_STATE.PLAYING;
            Raise(state, EVENT_CALLBACK_TYPE.STARTED);
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            InstanceState state = State;
            if (state == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            if (state.State == PLAYBACK_STATE.STOPPED)
            {
                return RESULT.OK;
            }
            // Both stop modes go straight to STOPPED here. In FMOD, ALLOWFADEOUT passes through
            // STOPPING while the fade plays, and STOPPED is reported later from update.
            state.State = PLAYBACK_STATE.STOPPED;
            Raise(state, EVENT_CALLBACK_TYPE.STOPPED);
            if (state.Released)
            {
                Destroy(state);
            }
            return RESULT.OK;
        }

        /// <summary>
        /// Destroys the instance: at once when stopped, else when it stops (at its event's length, or by stop), as FMOD lets
        /// a playing instance finish first; the handle is invalid after.
        /// </summary>
        public RESULT release()
        {
            InstanceState state = State;
            if (state == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            state.Released = true;
            if (state.State == PLAYBACK_STATE.STOPPED)
            {
                Destroy(state);
            }
            return RESULT.OK;
        }

        private void Destroy(InstanceState state)
        {
            IntPtr ptr = handle;
            Live.Remove(ptr);
            Raise(state, EVENT_CALLBACK_TYPE.DESTROYED);
            Handles.Remove(ptr);
        }

        public RESULT keyOff()
        {
            // Only checks the handle in this stub; in FMOD it moves the timeline past sustain
            // points.
            return With(s => { });
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE state)
        {
            InstanceState s = State;
            state = s?.State ?? PLAYBACK_STATE.STOPPED;
            return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            return With(s => s.Paused = paused);
        }

        public RESULT getPaused(out bool paused)
        {
            InstanceState s = State;
            paused = s != null && s.Paused;
            return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setVolume(float volume)
        {
            return With(s => s.Volume = volume);
        }

        public RESULT getVolume(out float volume)
        {
            return getVolume(out volume, out _);
        }

        public RESULT getVolume(out float volume, out float finalvolume)
        {
            InstanceState s = State;
            volume = s?.Volume ?? 0f;
            // Here finalvolume always equals volume, with no bus, VCA or modulation applied as
            // FMOD applies them.
            finalvolume = volume;
            return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setPitch(float pitch)
        {
            return With(s => s.Pitch = pitch);
        }

        public RESULT getPitch(out float pitch)
        {
            InstanceState s = State;
            pitch = s?.Pitch ?? 0f;
            return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setParameterByName(string name, float value, bool ignoreseekspeed = false)
        {
            // Any name is stored and ignoreseekspeed is ignored; FMOD rejects a name the event has
            // no parameter for.
            return With(s => s.Parameters[name] = value);
        }

        public RESULT setParameterByNameWithLabel(string name, string label, bool ignoreseekspeed = false)
        {
            // The label is read as a number in invariant culture, so "2.5" sets 2.5 and any
            // non-numeric label fails. FMOD instead looks the label up among the parameter's
            // labels.
            if (!float.TryParse(label, global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out float value))
            {
                return RESULT.ERR_EVENT_NOTFOUND;
            }
            return setParameterByName(name, value, ignoreseekspeed);
        }

        public RESULT setParameterByID(PARAMETER_ID id, float value, bool ignoreseekspeed = false)
        {
            string name = id.Name;
            return name == null ? RESULT.ERR_INVALID_PARAM : setParameterByName(name, value, ignoreseekspeed);
        }

        public RESULT getParameterByName(string name, out float value)
        {
            return getParameterByName(name, out value, out _);
        }

        public RESULT getParameterByName(string name, out float value, out float finalvalue)
        {
            InstanceState s = State;
            value = 0f;
            if (s == null)
            {
                finalvalue = 0f;
                return RESULT.ERR_INVALID_HANDLE;
            }
            // A parameter never set reads as 0 with OK, where FMOD gives its default value or
            // rejects an unknown name.
            s.Parameters.TryGetValue(name, out value);
            finalvalue = value;
            return RESULT.OK;
        }

        public RESULT getParameterByID(PARAMETER_ID id, out float value)
        {
            return getParameterByID(id, out value, out _);
        }

        public RESULT getParameterByID(PARAMETER_ID id, out float value, out float finalvalue)
        {
            string name = id.Name;
            if (name == null)
            {
                value = finalvalue = 0f;
                return RESULT.ERR_INVALID_PARAM;
            }
            return getParameterByName(name, out value, out finalvalue);
        }

        public RESULT set3DAttributes(ATTRIBUTES_3D attributes)
        {
            return With(s => s.Attributes = attributes);
        }

        public RESULT get3DAttributes(out ATTRIBUTES_3D attributes)
        {
            InstanceState s = State;
            attributes = s?.Attributes ?? default;
            return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setTimelinePosition(int position)
        {
            return With(s => s.TimelinePosition = position);
        }

        public RESULT getTimelinePosition(out int position)
        {
            InstanceState s = State;
            position = s?.TimelinePosition ?? 0;
            return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setCallback(EVENT_CALLBACK callback, EVENT_CALLBACK_TYPE callbackmask = EVENT_CALLBACK_TYPE.ALL)
        {
            return With(s =>
            {
                s.Callback = callback;
                s.CallbackMask = callbackmask;
            });
        }

        public RESULT setUserData(IntPtr userdata)
        {
            return With(s => s.UserData = userdata);
        }

        public RESULT getUserData(out IntPtr userdata)
        {
            InstanceState s = State;
            userdata = s?.UserData ?? IntPtr.Zero;
            return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT getDescription(out EventDescription description)
        {
            InstanceState s = State;
            description = s?.Description ?? default;
            return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT loadSampleData()
        {
            return With(s => { });
        }
    }

    internal sealed class DescriptionState
    {
        public string Path;
        public GUID Id;
        public int Length;
    }

    /// <summary>An event as found by path or id, with the length the authored event has (setLength; 0: it loops); which parameters it has is not known here.</summary>
    public struct EventDescription
    {
        public IntPtr handle;

        private static readonly Dictionary<string, EventDescription> byKey = new Dictionary<string, EventDescription>();

        public EventDescription(IntPtr ptr)
        {
            handle = ptr;
        }

        internal static EventDescription For(string path, GUID id)
        {
            string key = string.IsNullOrEmpty(path) ? id.ToString() : path;
            if (!byKey.TryGetValue(key, out EventDescription description))
            {
                description = new EventDescription(Handles.New(new DescriptionState { Path = path ?? string.Empty, Id = id }));
                byKey[key] = description;
            }
            return description;
        }

        private DescriptionState State => Handles.TryGet(handle, out DescriptionState state) ? state : null;

        public bool isValid() => State != null;

        public bool hasHandle() => handle != IntPtr.Zero;

        public RESULT getID(out GUID id)
        {
            DescriptionState s = State;
            id = s?.Id ?? default;
            return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT getPath(out string path)
        {
            DescriptionState s = State;
            path = s?.Path;
            return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT getParameterDescriptionByName(string name, out PARAMETER_DESCRIPTION parameter)
        {
            // Always succeeds here, with minimum, maximum and default 0 and type GAME_CONTROLLED.
            // FMOD fills these from the event and rejects a name it lacks.
            parameter = PARAMETER_DESCRIPTION.ForName(name, 0);
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT is3D(out bool is3D)
        {
            // Always false in this stub, whatever the event; FMOD reports whether the event is 3D.
            is3D = false;
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT getLength(out int length)
        {
            DescriptionState s = State;
            length = s?.Length ?? 0;
            return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        /// <summary>Not FMOD's: the stand-in's way for the example or a test to give the event the length (ms) its authored timeline has; 0 loops.</summary>
        public RESULT setLength(int length)
        {
            DescriptionState s = State;
            if (s == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            s.Length = Math.Max(0, length);
            return RESULT.OK;
        }

        public RESULT isOneshot(out bool oneshot)
        {
            getLength(out int length);
            oneshot = length > 0;
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT createInstance(out EventInstance instance)
        {
            if (State == null)
            {
                instance = default;
                return RESULT.ERR_INVALID_HANDLE;
            }
            instance = EventInstance.Create(this);
            return RESULT.OK;
        }

        public RESULT getInstanceList(out EventInstance[] array)
        {
            IntPtr self = handle;
            array = EventInstance.Live
                .Select(p => new EventInstance(p))
                .Where(i => i.getDescription(out EventDescription d) == RESULT.OK && d.handle == self)
                .ToArray();
            return RESULT.OK;
        }

        public RESULT loadSampleData()
        {
            return RESULT.OK;
        }
    }

    internal sealed class MixState
    {
        public string Path;
        public float Volume = 1f;
        public bool Mute;
        public bool Paused;
    }

    /// <summary>A mixer bus; keeps volume, mute and pause.</summary>
    public struct Bus
    {
        public IntPtr handle;

        public Bus(IntPtr ptr)
        {
            handle = ptr;
        }

        private MixState State => Handles.TryGet(handle, out MixState state) ? state : null;

        public bool isValid() => State != null;

        public bool hasHandle() => handle != IntPtr.Zero;

        public RESULT getPath(out string path)
        {
            path = State?.Path;
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setVolume(float volume)
        {
            MixState s = State;
            if (s == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            s.Volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume)
        {
            return getVolume(out volume, out _);
        }

        public RESULT getVolume(out float volume, out float finalvolume)
        {
            volume = finalvolume = State?.Volume ?? 0f;
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setMute(bool mute)
        {
            MixState s = State;
            if (s == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            s.Mute = mute;
            return RESULT.OK;
        }

        public RESULT getMute(out bool mute)
        {
            mute = State?.Mute ?? false;
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            MixState s = State;
            if (s == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            s.Paused = paused;
            return RESULT.OK;
        }

        public RESULT getPaused(out bool paused)
        {
            paused = State?.Paused ?? false;
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        /// <summary>
        /// Stops the events routed through this bus. Routing lives in the banks, which are not here,
        /// so only the master bus ("bus:/") reaches every instance.
        /// </summary>
        public RESULT stopAllEvents(STOP_MODE mode)
        {
            MixState s = State;
            if (s == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            if (s.Path == "bus:/" || s.Path == "bus:")
            {
                foreach (IntPtr ptr in EventInstance.Live.ToArray())
                {
                    new EventInstance(ptr).stop(mode);
                }
            }
            return RESULT.OK;
        }
    }

    /// <summary>A VCA; keeps its volume.</summary>
    public struct VCA
    {
        public IntPtr handle;

        public VCA(IntPtr ptr)
        {
            handle = ptr;
        }

        private MixState State => Handles.TryGet(handle, out MixState state) ? state : null;

        public bool isValid() => State != null;

        public bool hasHandle() => handle != IntPtr.Zero;

        public RESULT getPath(out string path)
        {
            path = State?.Path;
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setVolume(float volume)
        {
            MixState s = State;
            if (s == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            s.Volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume)
        {
            return getVolume(out volume, out _);
        }

        public RESULT getVolume(out float volume, out float finalvolume)
        {
            volume = finalvolume = State?.Volume ?? 0f;
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }
    }

    internal sealed class BankState
    {
        public string Path;
        public LOADING_STATE Loading = LOADING_STATE.LOADED;
    }

    /// <summary>A loaded bank: a name only; it holds no events here.</summary>
    public struct Bank
    {
        public IntPtr handle;

        public Bank(IntPtr ptr)
        {
            handle = ptr;
        }

        private BankState State => Handles.TryGet(handle, out BankState state) ? state : null;

        public bool isValid() => State != null;

        public bool hasHandle() => handle != IntPtr.Zero;

        public RESULT getPath(out string path)
        {
            path = State?.Path;
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT getLoadingState(out LOADING_STATE state)
        {
            state = State?.Loading ?? LOADING_STATE.UNLOADED;
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT loadSampleData()
        {
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT getEventList(out EventDescription[] array)
        {
            array = new EventDescription[0];
            return State == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT unload()
        {
            BankState s = State;
            if (s == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            // Instances of the bank's events are left alone here; FMOD's unload destroys what was
            // loaded from the bank.
            System.Banks.Remove(s.Path);
            Handles.Remove(handle);
            return RESULT.OK;
        }
    }

    /// <summary>
    /// The Studio system: global parameters, buses, VCAs, banks and events by path. One per process.
    /// </summary>
    public struct System
    {
        public IntPtr handle;

        internal static readonly Dictionary<string, float> GlobalParameters = new Dictionary<string, float>();
        internal static readonly Dictionary<string, Bank> Banks = new Dictionary<string, Bank>();
        private static readonly Dictionary<string, Bus> buses = new Dictionary<string, Bus>();
        private static readonly Dictionary<string, VCA> vcas = new Dictionary<string, VCA>();
        private static readonly Dictionary<int, ATTRIBUTES_3D> listeners = new Dictionary<int, ATTRIBUTES_3D>();
        private static int numListeners = 1;

        /// <summary>Raised after a global parameter changes, with its name and value.</summary>
        internal static event Action<string, float> GlobalParameterSet;

        public System(IntPtr ptr)
        {
            handle = ptr;
        }

        public bool isValid() => handle != IntPtr.Zero;

        public bool hasHandle() => handle != IntPtr.Zero;

        public RESULT update()
        {
            // Does nothing in this stub, though FMOD runs queued commands and fires event
            // callbacks in update. Here the callbacks fire inside the calls that cause them.
            return RESULT.OK;
        }

        public RESULT getCoreSystem(out FMOD.System coreSystem)
        {
            coreSystem = new FMOD.System(new IntPtr(1));
            return RESULT.OK;
        }

        public RESULT getEvent(string path, out EventDescription description)
        {
            // Any path, known or not, yields a valid description, the same one each time for the
            // same path. FMOD returns ERR_EVENT_NOTFOUND for an event not in a loaded bank.
            description = EventDescription.For(path, default);
            return RESULT.OK;
        }

        public RESULT getEventByID(GUID id, out EventDescription description)
        {
            description = EventDescription.For(null, id);
            return RESULT.OK;
        }

        public RESULT getBus(string path, out Bus bus)
        {
            if (!buses.TryGetValue(path, out bus))
            {
                bus = new Bus(Handles.New(new MixState { Path = path }));
                buses[path] = bus;
            }
            return RESULT.OK;
        }

        public RESULT getVCA(string path, out VCA vca)
        {
            if (!vcas.TryGetValue(path, out vca))
            {
                vca = new VCA(Handles.New(new MixState { Path = path }));
                vcas[path] = vca;
            }
            return RESULT.OK;
        }

        public RESULT getBank(string path, out Bank bank)
        {
            return Banks.TryGetValue(path, out bank) ? RESULT.OK : RESULT.ERR_EVENT_NOTFOUND;
        }

        public RESULT getBankList(out Bank[] array)
        {
            array = Banks.Values.ToArray();
            return RESULT.OK;
        }

        public RESULT getBankCount(out int count)
        {
            count = Banks.Count;
            return RESULT.OK;
        }

        internal static Bank LoadBank(string path)
        {
            if (!Banks.TryGetValue(path, out Bank bank))
            {
                bank = new Bank(Handles.New(new BankState { Path = path }));
                Banks[path] = bank;
            }
            return bank;
        }

        public RESULT loadBankFile(string filename, int flags, out Bank bank)
        {
            // Never reads the file and ignores flags, so any name succeeds. FMOD returns an error
            // such as ERR_FILE_NOTFOUND for a missing file.
            bank = LoadBank(filename);
            return RESULT.OK;
        }

        public RESULT unloadAll()
        {
            foreach (Bank bank in Banks.Values.ToArray())
            {
                bank.unload();
            }
            return RESULT.OK;
        }

        public RESULT setParameterByName(string name, float value, bool ignoreseekspeed = false)
        {
            GlobalParameters[name] = value;
            GlobalParameterSet?.Invoke(name, value);
            return RESULT.OK;
        }

        public RESULT setParameterByNameWithLabel(string name, string label, bool ignoreseekspeed = false)
        {
            if (!float.TryParse(label, global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out float value))
            {
                return RESULT.ERR_EVENT_NOTFOUND;
            }
            return setParameterByName(name, value, ignoreseekspeed);
        }

        public RESULT setParameterByID(PARAMETER_ID id, float value, bool ignoreseekspeed = false)
        {
            string name = id.Name;
            return name == null ? RESULT.ERR_INVALID_PARAM : setParameterByName(name, value, ignoreseekspeed);
        }

        public RESULT getParameterByName(string name, out float value)
        {
            return getParameterByName(name, out value, out _);
        }

        public RESULT getParameterByName(string name, out float value, out float finalvalue)
        {
            // An unset name reads as 0 with OK, while FMOD rejects a name that has no global
            // parameter.
            GlobalParameters.TryGetValue(name, out value);
            finalvalue = value;
            return RESULT.OK;
        }

        public RESULT getParameterByID(PARAMETER_ID id, out float value)
        {
            return getParameterByID(id, out value, out _);
        }

        public RESULT getParameterByID(PARAMETER_ID id, out float value, out float finalvalue)
        {
            string name = id.Name;
            if (name == null)
            {
                value = finalvalue = 0f;
                return RESULT.ERR_INVALID_PARAM;
            }
            return getParameterByName(name, out value, out finalvalue);
        }

        public RESULT getParameterDescriptionByName(string name, out PARAMETER_DESCRIPTION parameter)
        {
            parameter = PARAMETER_DESCRIPTION.ForName(name, PARAMETER_FLAGS.GLOBAL);
            return RESULT.OK;
        }

        public RESULT getNumListeners(out int numlisteners)
        {
            numlisteners = numListeners;
            return RESULT.OK;
        }

        public RESULT setNumListeners(int numlisteners)
        {
            numListeners = numlisteners;
            return RESULT.OK;
        }

        public RESULT setListenerAttributes(int listener, ATTRIBUTES_3D attributes)
        {
            // Any listener index is kept, even one at or past the count set by setNumListeners.
            // FMOD returns ERR_INVALID_PARAM for such an index.
            listeners[listener] = attributes;
            return RESULT.OK;
        }

        public RESULT setListenerAttributes(int listener, ATTRIBUTES_3D attributes, VECTOR attenuationposition)
        {
            return setListenerAttributes(listener, attributes);
        }

        public RESULT getListenerAttributes(int listener, out ATTRIBUTES_3D attributes)
        {
            listeners.TryGetValue(listener, out attributes);
            return RESULT.OK;
        }
    }
}
