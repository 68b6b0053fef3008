// Stand-in for Unity's render-pipeline core volumes (UnityEngine.Rendering, Core RP): volumes, profiles, components and parameters that keep their values; VolumeManager lists the volumes; nothing is blended or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    /// <summary>A value of a volume component, with its override flag.</summary>
    public abstract class VolumeParameter
    {
        public bool overrideState { get; set; }
        public virtual void SetValue(VolumeParameter parameter) { }
        public abstract object GetValueObject();
    }

    [Serializable]
    public class VolumeParameter<T> : VolumeParameter
    {
        protected T m_Value;

        public VolumeParameter() : this(default, false)
        {
        }

        public VolumeParameter(T value, bool overrideState = false)
        {
            m_Value = value;
            this.overrideState = overrideState;
        }

        public virtual T value
        {
            get => m_Value;
            set => m_Value = value;
        }

        public void Override(T x)
        {
            overrideState = true;
            value = x;
        }

        public override void SetValue(VolumeParameter parameter)
        {
            if (parameter is VolumeParameter<T> p) m_Value = p.m_Value;
        }

        public override object GetValueObject() => m_Value;
        public virtual void Interp(T from, T to, float t) => m_Value = t > 0f ? to : from;
        public static explicit operator T(VolumeParameter<T> prop) => prop.m_Value;
        public override string ToString() => $"{value} ({overrideState})";
    }

    [Serializable] public class BoolParameter : VolumeParameter<bool> { public BoolParameter(bool value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class IntParameter : VolumeParameter<int> { public IntParameter(int value, bool overrideState = false) : base(value, overrideState) { } }
    /// <summary>
    /// FloatParameter keeps the base Interp in this stub, so a blend jumps straight from one value
    /// to the other; Unity's FloatParameter interpolates linearly between them.
    /// </summary>
    [Serializable] public class FloatParameter : VolumeParameter<float> { public FloatParameter(float value, bool overrideState = false) : base(value, overrideState) { } }

    [Serializable]
    public class ClampedFloatParameter : FloatParameter
    {
        public float min;
        public float max;

        public ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : base(value, overrideState)
        {
            this.min = min;
            this.max = max;
        }

        public override float value { get => m_Value; set => m_Value = Math.Max(min, Math.Min(max, value)); }
    }

    [Serializable]
    public class MinFloatParameter : FloatParameter
    {
        public float min;
        public MinFloatParameter(float value, float min, bool overrideState = false) : base(value, overrideState) { this.min = min; }
        public override float value { get => m_Value; set => m_Value = Math.Max(min, value); }
    }

    [Serializable]
    public class MaxFloatParameter : FloatParameter
    {
        public float max;
        public MaxFloatParameter(float value, float max, bool overrideState = false) : base(value, overrideState) { this.max = max; }
        public override float value { get => m_Value; set => m_Value = Math.Min(max, value); }
    }

    [Serializable]
    public class ClampedIntParameter : IntParameter
    {
        public int min;
        public int max;
        public ClampedIntParameter(int value, int min, int max, bool overrideState = false) : base(value, overrideState) { this.min = min; this.max = max; }
        public override int value { get => m_Value; set => m_Value = Math.Max(min, Math.Min(max, value)); }
    }

    [Serializable]
    public class MinIntParameter : IntParameter
    {
        public int min;
        public MinIntParameter(int value, int min, bool overrideState = false) : base(value, overrideState) { this.min = min; }
        public override int value { get => m_Value; set => m_Value = Math.Max(min, value); }
    }

    [Serializable]
    public class FloatRangeParameter : VolumeParameter<Vector2>
    {
        public float min;
        public float max;
        public FloatRangeParameter(Vector2 value, float min, float max, bool overrideState = false) : base(value, overrideState) { this.min = min; this.max = max; }
    }

    [Serializable]
    public class ColorParameter : VolumeParameter<Color>
    {
        public bool hdr;
        public bool showAlpha = true;
        public bool showEyeDropper = true;
        public ColorParameter(Color value, bool overrideState = false) : base(value, overrideState) { }
        public ColorParameter(Color value, bool hdr, bool showAlpha, bool showEyeDropper, bool overrideState = false) : base(value, overrideState)
        {
            this.hdr = hdr;
            this.showAlpha = showAlpha;
            this.showEyeDropper = showEyeDropper;
        }
    }

    [Serializable] public class Vector2Parameter : VolumeParameter<Vector2> { public Vector2Parameter(Vector2 value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class Vector3Parameter : VolumeParameter<Vector3> { public Vector3Parameter(Vector3 value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class Vector4Parameter : VolumeParameter<Vector4> { public Vector4Parameter(Vector4 value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class TextureParameter : VolumeParameter<Texture> { public TextureParameter(Texture value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class Texture2DParameter : VolumeParameter<Texture> { public Texture2DParameter(Texture value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class Texture3DParameter : VolumeParameter<Texture> { public Texture3DParameter(Texture value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class CubemapParameter : VolumeParameter<Texture> { public CubemapParameter(Texture value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class NoInterpTextureParameter : VolumeParameter<Texture> { public NoInterpTextureParameter(Texture value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class NoInterpCubemapParameter : VolumeParameter<Texture> { public NoInterpCubemapParameter(Texture value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class AnimationCurveParameter : VolumeParameter<AnimationCurve> { public AnimationCurveParameter(AnimationCurve value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class LayerMaskParameter : VolumeParameter<LayerMask> { public LayerMaskParameter(LayerMask value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class TextureCurveParameter : VolumeParameter<TextureCurve> { public TextureCurveParameter(TextureCurve value, bool overrideState = false) : base(value, overrideState) { } }

    [Serializable]
    public class TextureCurve
    {
        /// <summary>
        /// zeroValue, loop and bounds are ignored in this stub, and Evaluate only reads the curve;
        /// in Unity they set the value given for a curve with no keys and whether evaluation wraps
        /// around.
        /// </summary>
        public TextureCurve(Keyframe[] keys, float zeroValue, bool loop, in Vector2 bounds)
        {
            curve = new AnimationCurve(keys);
        }

        public AnimationCurve curve;
        public float Evaluate(float time) => curve.Evaluate(time);
    }

    /// <summary>A set of parameters on a profile; its parameters are the VolumeParameter fields of the class.</summary>
    [Serializable]
    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;
        public string displayName { get; protected set; } = string.Empty;

        public System.Collections.ObjectModel.ReadOnlyCollection<VolumeParameter> parameters
        {
            get
            {
                var list = new List<VolumeParameter>();
                foreach (var f in GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
                {
                    if (typeof(VolumeParameter).IsAssignableFrom(f.FieldType) && f.GetValue(this) is VolumeParameter p)
                    {
                        list.Add(p);
                    }
                }
                return list.AsReadOnly();
            }
        }

        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        /// <summary>
        /// Empty in this stub, so nothing is written into state; in Unity it copies each overridden
        /// parameter into the matching parameter of state, interpolated by interpFactor.
        /// </summary>
        public virtual void Override(VolumeComponent state, float interpFactor) { }

        public void SetAllOverridesTo(bool state)
        {
            foreach (var p in parameters) p.overrideState = state;
        }

        public bool AnyPropertiesIsOverridden()
        {
            foreach (var p in parameters)
            {
                if (p.overrideState) return true;
            }
            return false;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class VolumeComponentMenu : Attribute
    {
        public VolumeComponentMenu(string menu) { this.menu = menu; }
        public readonly string menu;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class VolumeComponentMenuForRenderPipeline : Attribute
    {
        public VolumeComponentMenuForRenderPipeline(string menu, params Type[] pipelineTypes) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SupportedOnRenderPipelineAttribute : Attribute
    {
        public SupportedOnRenderPipelineAttribute(params Type[] renderPipeline) { }
    }

    /// <summary>A profile: the components added to it, one of each type.</summary>
    public sealed class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();
        public bool isDirty { get; set; }

        public T Add<T>(bool overrides = false) where T : VolumeComponent => (T)Add(typeof(T), overrides);

        public VolumeComponent Add(Type type, bool overrides = false)
        {
            if (Has(type))
            {
                throw new InvalidOperationException("Component already exists in the volume");
            }
            var c = (VolumeComponent)Activator.CreateInstance(type);
            c.name = type.Name;
            c.SetAllOverridesTo(overrides);
            components.Add(c);
            isDirty = true;
            return c;
        }

        public void Remove<T>() where T : VolumeComponent => Remove(typeof(T));

        public void Remove(Type type)
        {
            components.RemoveAll(c => c != null && c.GetType() == type);
            isDirty = true;
        }

        public bool Has<T>() where T : VolumeComponent => Has(typeof(T));
        public bool Has(Type type) => components.Exists(c => c != null && c.GetType() == type);
        public bool HasSubclassOf(Type type) => components.Exists(c => c != null && type.IsAssignableFrom(c.GetType()));

        public bool TryGet<T>(out T component) where T : VolumeComponent => TryGet(typeof(T), out component);

        public bool TryGet<T>(Type type, out T component) where T : VolumeComponent
        {
            foreach (var c in components)
            {
                if (c != null && c.GetType() == type)
                {
                    component = (T)c;
                    return true;
                }
            }
            component = null;
            return false;
        }

        public bool TryGetSubclassOf<T>(Type type, out T component) where T : VolumeComponent
        {
            foreach (var c in components)
            {
                if (c != null && type.IsAssignableFrom(c.GetType()))
                {
                    component = (T)c;
                    return true;
                }
            }
            component = null;
            return false;
        }

        public bool TryGetAllSubclassOf<T>(Type type, List<T> result) where T : VolumeComponent
        {
            int before = result.Count;
            foreach (var c in components)
            {
                if (c != null && type.IsAssignableFrom(c.GetType())) result.Add((T)c);
            }
            return result.Count > before;
        }

        public void Reset() => isDirty = true;
    }

    /// <summary>A volume: a profile with weight and priority. It registers with the VolumeManager while enabled.</summary>
    public class Volume : MonoBehaviour
    {
        private VolumeProfile _profile;
        public bool isGlobal = true;
        public float priority;
        public float blendDistance;
        public float weight = 1f;
        public VolumeProfile sharedProfile;

        /// <summary>The volume's own copy of its shared profile (made on first use).</summary>
        public VolumeProfile profile
        {
            get
            {
                if (_profile == null)
                {
                    _profile = ScriptableObject.CreateInstance<VolumeProfile>();
                    if (sharedProfile != null)
                    {
                        _profile.name = sharedProfile.name;
                        foreach (var c in sharedProfile.components)
                        {
                            if (c == null) continue;
                            var copy = ScriptableObject.Instantiate(c);
                            _profile.components.Add(copy);
                        }
                    }
                }
                return _profile;
            }
            set => _profile = value;
        }

        public bool HasInstantiatedProfile() => _profile != null;
        public VolumeProfile profileRef => _profile ?? sharedProfile;

        private void OnEnable() => VolumeManager.instance.Register(this, gameObject != null ? gameObject.layer : 0);
        private void OnDisable() => VolumeManager.instance.Unregister(this, gameObject != null ? gameObject.layer : 0);
    }

    /// <summary>The current state of every volume component type.</summary>
    public sealed class VolumeStack : IDisposable
    {
        private readonly Dictionary<Type, VolumeComponent> _components = new Dictionary<Type, VolumeComponent>();

        public T GetComponent<T>() where T : VolumeComponent => (T)GetComponent(typeof(T));

        /// <summary>
        /// Components here are made with Activator on first request and keep whatever values were
        /// set on them; in Unity the stack holds one instance of every volume component type from
        /// its creation, and the manager resets and blends them on each update.
        /// </summary>
        public VolumeComponent GetComponent(Type type)
        {
            if (!_components.TryGetValue(type, out var c))
            {
                c = (VolumeComponent)Activator.CreateInstance(type);
                _components[type] = c;
            }
            return c;
        }

        public void Dispose() => _components.Clear();
    }

    /// <summary>Keeps the volumes that are enabled, by layer.</summary>
    public sealed class VolumeManager
    {
        private readonly List<Volume> _volumes = new List<Volume>();
        public static VolumeManager instance { get; } = new VolumeManager();
        public VolumeStack stack { get; set; } = new VolumeStack();
        /// <summary>
        /// Always true in this stub; in Unity it stays false until the manager has been
        /// initialized.
        /// </summary>
        public bool isInitialized => true;
        public VolumeStack CreateStack() => new VolumeStack();
        public void DestroyStack(VolumeStack s) => s.Dispose();

        public void Register(Volume volume, int layer)
        {
            if (!_volumes.Contains(volume)) _volumes.Add(volume);
        }

        public void Register(Volume volume) => Register(volume, 0);
        public void Unregister(Volume volume, int layer) => _volumes.Remove(volume);
        public void Unregister(Volume volume) => _volumes.Remove(volume);

        public Volume[] GetVolumes(LayerMask layerMask)
        {
            _volumes.RemoveAll(v => v == null);
            return _volumes.FindAll(v => v.gameObject == null || (layerMask.value & (1 << v.gameObject.layer)) != 0).ToArray();
        }

        /// <summary>
        /// Both overloads do nothing in this stub, so the stack never changes; in Unity they reset
        /// the stack and blend the volumes in layerMask into it by weight, priority and the
        /// trigger's distance.
        /// </summary>
        public void Update(Transform trigger, LayerMask layerMask) { }
        public void Update(VolumeStack stack, Transform trigger, LayerMask layerMask) { }
        public bool IsComponentActiveInMask<T>(LayerMask layerMask) where T : VolumeComponent
        {
            foreach (var v in GetVolumes(layerMask))
            {
                if (v.enabled && v.profileRef != null && v.profileRef.TryGet<T>(out var c) && c.active) return true;
            }
            return false;
        }
    }
}
