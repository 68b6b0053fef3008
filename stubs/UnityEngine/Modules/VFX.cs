// Stand-in for the Unity engine's VFX Graph component (UnityEngine.VFX): a VisualEffect whose exposed properties are kept by name and id and whose play state and sent events are kept; no particles.
using System;
using System.Collections.Generic;

namespace UnityEngine.VFX
{
    /// <summary>A property name turned into an id (implicit from string).</summary>
    public struct ExposedProperty
    {
        private readonly string _name;

        private ExposedProperty(string name)
        {
            _name = name;
        }

        public static implicit operator ExposedProperty(string name) => new ExposedProperty(name);
        public static explicit operator string(ExposedProperty p) => p._name;
        public static implicit operator int(ExposedProperty p) => Shader.PropertyToID(p._name);
        public override string ToString() => _name;
    }

    public class VisualEffectAsset : Object
    {
        public const string PlayEventName = "OnPlay";
        public const string StopEventName = "OnStop";
        public static readonly int PlayEventID = Shader.PropertyToID(PlayEventName);
        public static readonly int StopEventID = Shader.PropertyToID(StopEventName);
    }

    /// <summary>Attributes sent with an event; values kept by id.</summary>
    public class VFXEventAttribute : IDisposable
    {
        internal readonly Dictionary<int, object> Values = new Dictionary<int, object>();
        public void SetFloat(int nameID, float f) => Values[nameID] = f;
        public void SetFloat(string name, float f) => SetFloat(Shader.PropertyToID(name), f);
        public void SetInt(int nameID, int i) => Values[nameID] = i;
        public void SetInt(string name, int i) => SetInt(Shader.PropertyToID(name), i);
        public void SetBool(int nameID, bool b) => Values[nameID] = b;
        public void SetBool(string name, bool b) => SetBool(Shader.PropertyToID(name), b);
        public void SetVector3(int nameID, Vector3 v) => Values[nameID] = v;
        public void SetVector3(string name, Vector3 v) => SetVector3(Shader.PropertyToID(name), v);
        public void SetVector4(int nameID, Vector4 v) => Values[nameID] = v;
        public void SetVector4(string name, Vector4 v) => SetVector4(Shader.PropertyToID(name), v);
        public bool HasFloat(int nameID) => Values.ContainsKey(nameID);
        public float GetFloat(int nameID) => Values.TryGetValue(nameID, out var v) && v is float f ? f : 0f;
        public Vector3 GetVector3(int nameID) => Values.TryGetValue(nameID, out var v) && v is Vector3 f ? f : Vector3.zero;
        public void CopyValuesFrom(VFXEventAttribute other)
        {
            foreach (var p in other.Values) Values[p.Key] = p.Value;
        }
        public void Dispose() => Values.Clear();
    }

    /// <summary>A VFX Graph instance: property values, play state and events are kept.</summary>
    public class VisualEffect : Behaviour
    {
        private readonly Dictionary<int, object> _values = new Dictionary<int, object>();
        private readonly List<string> _events = new List<string>();
        private bool _playing = true;

        public VisualEffectAsset visualEffectAsset { get; set; }
        public float playRate { get; set; } = 1f;
        public bool pause { get; set; }
        public uint startSeed { get; set; }
        public bool resetSeedOnPlay { get; set; } = true;
        public int initialEventID { get; set; } = VisualEffectAsset.PlayEventID;
        public string initialEventName { get; set; } = VisualEffectAsset.PlayEventName;
        /// <summary>
        /// culled is always false in this stub, whereas Unity reports whether the effect was culled
        /// on its last update.
        /// </summary>
        public bool culled => false;
        /// <summary>
        /// This is always 0 here because no particles are simulated, whereas Unity returns the
        /// number of particles alive in the effect.
        /// </summary>
        public int aliveParticleCount => 0;
        public bool isPlaying => _playing && !pause;

        /// <summary>Events sent to this effect, oldest first.</summary>
        public IReadOnlyList<string> SentEvents => _events;

        public VFXEventAttribute CreateVFXEventAttribute() => new VFXEventAttribute();

        public void Play() => Play(null);

        /// <summary>
        /// The attribute is ignored in this stub: the call only sets the play flag and records
        /// OnPlay in SentEvents. In Unity, the attribute's values are passed to the graph with the
        /// play event.
        /// </summary>
        public void Play(VFXEventAttribute eventAttribute)
        {
            _playing = true;
            _events.Add(VisualEffectAsset.PlayEventName);
        }

        public void Stop() => Stop(null);

        /// <summary>
        /// The attribute is ignored here as well, so only the stop flag and OnStop are recorded,
        /// while Unity passes the attribute's values with the stop event.
        /// </summary>
        public void Stop(VFXEventAttribute eventAttribute)
        {
            _playing = false;
            _events.Add(VisualEffectAsset.StopEventName);
        }

        public void Reinit()
        {
            _playing = true;
            pause = false;
        }

        /// <summary>
        /// AdvanceOneFrame and Simulate have empty bodies in this stub, so nothing moves, unlike
        /// Unity, which steps the effect's simulation.
        /// </summary>
        public void AdvanceOneFrame() { }
        public void Simulate(float stepDeltaTime, uint stepCount = 1) { }

        public void SendEvent(string eventName) => SendEvent(eventName, null);

        /// <summary>
        /// The attribute is dropped in this stub and only the event name is recorded. The built-in
        /// play and stop names also switch the play flag, whereas Unity passes the attribute's
        /// values to the graph along with the event.
        /// </summary>
        public void SendEvent(string eventName, VFXEventAttribute eventAttribute)
        {
            _events.Add(eventName);
            if (eventName == VisualEffectAsset.PlayEventName) _playing = true;
            if (eventName == VisualEffectAsset.StopEventName) _playing = false;
        }

        public void SendEvent(int eventNameID) => SendEvent(eventNameID, null);

        public void SendEvent(int eventNameID, VFXEventAttribute eventAttribute)
        {
            // The play and stop ids are routed to Play and Stop. Any other id cannot be turned
            // back into a name here, so it is recorded as "#" followed by the number.
            if (eventNameID == VisualEffectAsset.PlayEventID) Play(eventAttribute);
            else if (eventNameID == VisualEffectAsset.StopEventID) Stop(eventAttribute);
            else _events.Add("#" + eventNameID);
        }

        private void Set(int id, object v) => _values[id] = v;
        private T Get<T>(int id) => _values.TryGetValue(id, out var v) && v is T t ? t : default;
        private bool Has<T>(int id) => _values.TryGetValue(id, out var v) && v is T;

        public void ResetOverride(int nameID) => _values.Remove(nameID);
        public void ResetOverride(string name) => ResetOverride(Shader.PropertyToID(name));
        public void SetFloat(int nameID, float f) => Set(nameID, f);
        public void SetFloat(string name, float f) => Set(Shader.PropertyToID(name), f);
        public void SetInt(int nameID, int i) => Set(nameID, i);
        public void SetInt(string name, int i) => Set(Shader.PropertyToID(name), i);
        public void SetUInt(int nameID, uint i) => Set(nameID, i);
        public void SetUInt(string name, uint i) => Set(Shader.PropertyToID(name), i);
        public void SetBool(int nameID, bool b) => Set(nameID, b);
        public void SetBool(string name, bool b) => Set(Shader.PropertyToID(name), b);
        public void SetVector2(int nameID, Vector2 v) => Set(nameID, v);
        public void SetVector2(string name, Vector2 v) => Set(Shader.PropertyToID(name), v);
        public void SetVector3(int nameID, Vector3 v) => Set(nameID, v);
        public void SetVector3(string name, Vector3 v) => Set(Shader.PropertyToID(name), v);
        public void SetVector4(int nameID, Vector4 v) => Set(nameID, v);
        public void SetVector4(string name, Vector4 v) => Set(Shader.PropertyToID(name), v);
        public void SetMatrix4x4(int nameID, Matrix4x4 v) => Set(nameID, v);
        public void SetMatrix4x4(string name, Matrix4x4 v) => Set(Shader.PropertyToID(name), v);
        public void SetTexture(int nameID, Texture t) => Set(nameID, t);
        public void SetTexture(string name, Texture t) => Set(Shader.PropertyToID(name), t);
        public void SetMesh(int nameID, Mesh m) => Set(nameID, m);
        public void SetMesh(string name, Mesh m) => Set(Shader.PropertyToID(name), m);
        public void SetSkinnedMeshRenderer(int nameID, SkinnedMeshRenderer m) => Set(nameID, m);
        public void SetSkinnedMeshRenderer(string name, SkinnedMeshRenderer m) => Set(Shader.PropertyToID(name), m);
        public void SetGradient(int nameID, Gradient g) => Set(nameID, g);
        public void SetGradient(string name, Gradient g) => Set(Shader.PropertyToID(name), g);
        public void SetAnimationCurve(int nameID, AnimationCurve c) => Set(nameID, c);
        public void SetAnimationCurve(string name, AnimationCurve c) => Set(Shader.PropertyToID(name), c);
        public void SetGraphicsBuffer(int nameID, object b) => Set(nameID, b);
        public void SetGraphicsBuffer(string name, object b) => Set(Shader.PropertyToID(name), b);

        public float GetFloat(int nameID) => Get<float>(nameID);
        public float GetFloat(string name) => Get<float>(Shader.PropertyToID(name));
        public int GetInt(int nameID) => Get<int>(nameID);
        public int GetInt(string name) => Get<int>(Shader.PropertyToID(name));
        public uint GetUInt(string name) => Get<uint>(Shader.PropertyToID(name));
        public bool GetBool(int nameID) => Get<bool>(nameID);
        public bool GetBool(string name) => Get<bool>(Shader.PropertyToID(name));
        public Vector2 GetVector2(string name) => Get<Vector2>(Shader.PropertyToID(name));
        public Vector3 GetVector3(int nameID) => Get<Vector3>(nameID);
        public Vector3 GetVector3(string name) => Get<Vector3>(Shader.PropertyToID(name));
        public Vector4 GetVector4(int nameID) => Get<Vector4>(nameID);
        public Vector4 GetVector4(string name) => Get<Vector4>(Shader.PropertyToID(name));
        public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name));
        public Mesh GetMesh(string name) => Get<Mesh>(Shader.PropertyToID(name));
        public Gradient GetGradient(string name) => Get<Gradient>(Shader.PropertyToID(name));
        public AnimationCurve GetAnimationCurve(string name) => Get<AnimationCurve>(Shader.PropertyToID(name));

        public bool HasFloat(int nameID) => Has<float>(nameID);
        public bool HasFloat(string name) => Has<float>(Shader.PropertyToID(name));
        public bool HasInt(string name) => Has<int>(Shader.PropertyToID(name));
        public bool HasUInt(string name) => Has<uint>(Shader.PropertyToID(name));
        public bool HasBool(string name) => Has<bool>(Shader.PropertyToID(name));
        public bool HasVector2(string name) => Has<Vector2>(Shader.PropertyToID(name));
        public bool HasVector3(int nameID) => Has<Vector3>(nameID);
        public bool HasVector3(string name) => Has<Vector3>(Shader.PropertyToID(name));
        public bool HasVector4(string name) => Has<Vector4>(Shader.PropertyToID(name));
        public bool HasTexture(string name) => Has<Texture>(Shader.PropertyToID(name));
        public bool HasMesh(string name) => Has<Mesh>(Shader.PropertyToID(name));
        public bool HasGradient(string name) => Has<Gradient>(Shader.PropertyToID(name));
        public bool HasAnimationCurve(string name) => Has<AnimationCurve>(Shader.PropertyToID(name));
    }

    public class VFXRenderer : Renderer
    {
    }
}
