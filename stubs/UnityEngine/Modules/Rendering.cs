// Stand-in for the Unity engine's rendering objects (UnityEngine.CoreModule): renderers, materials, shaders and meshes that keep what was set; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>Named shader properties kept by id: what a Material, a MaterialPropertyBlock or the global shader state holds.</summary>
    internal sealed class PropertySheet
    {
        public readonly Dictionary<int, float> Floats = new Dictionary<int, float>();
        public readonly Dictionary<int, int> Ints = new Dictionary<int, int>();
        public readonly Dictionary<int, Vector4> Vectors = new Dictionary<int, Vector4>();
        public readonly Dictionary<int, Color> Colors = new Dictionary<int, Color>();
        public readonly Dictionary<int, Matrix4x4> Matrices = new Dictionary<int, Matrix4x4>();
        public readonly Dictionary<int, Texture> Textures = new Dictionary<int, Texture>();
        public readonly Dictionary<int, object> Buffers = new Dictionary<int, object>();
        public readonly Dictionary<int, float[]> FloatArrays = new Dictionary<int, float[]>();
        public readonly Dictionary<int, Vector4[]> VectorArrays = new Dictionary<int, Vector4[]>();

        public bool Has(int id) => Floats.ContainsKey(id) || Ints.ContainsKey(id) || Vectors.ContainsKey(id) || Colors.ContainsKey(id) || Matrices.ContainsKey(id) || Textures.ContainsKey(id) || Buffers.ContainsKey(id);

        public void CopyFrom(PropertySheet o)
        {
            Clear();
            foreach (var p in o.Floats) Floats[p.Key] = p.Value;
            foreach (var p in o.Ints) Ints[p.Key] = p.Value;
            foreach (var p in o.Vectors) Vectors[p.Key] = p.Value;
            foreach (var p in o.Colors) Colors[p.Key] = p.Value;
            foreach (var p in o.Matrices) Matrices[p.Key] = p.Value;
            foreach (var p in o.Textures) Textures[p.Key] = p.Value;
            foreach (var p in o.Buffers) Buffers[p.Key] = p.Value;
            foreach (var p in o.FloatArrays) FloatArrays[p.Key] = p.Value;
            foreach (var p in o.VectorArrays) VectorArrays[p.Key] = p.Value;
        }

        public void Clear()
        {
            Floats.Clear();
            Ints.Clear();
            Vectors.Clear();
            Colors.Clear();
            Matrices.Clear();
            Textures.Clear();
            Buffers.Clear();
            FloatArrays.Clear();
            VectorArrays.Clear();
        }

        public float GetFloat(int id) => Floats.TryGetValue(id, out var f) ? f : (Ints.TryGetValue(id, out var i) ? i : 0f);
        public int GetInt(int id) => Ints.TryGetValue(id, out var i) ? i : (int)GetFloat(id);
        public Color GetColor(int id) => Colors.TryGetValue(id, out var c) ? c : (Vectors.TryGetValue(id, out var v) ? (Color)v : default);
        public Vector4 GetVector(int id) => Vectors.TryGetValue(id, out var v) ? v : (Colors.TryGetValue(id, out var c) ? (Vector4)c : default);
        public Matrix4x4 GetMatrix(int id) => Matrices.TryGetValue(id, out var m) ? m : Matrix4x4.identity;
        public Texture GetTexture(int id) => Textures.TryGetValue(id, out var t) ? t : null;
    }

    public enum MaterialGlobalIlluminationFlags { None = 0, RealtimeEmissive = 1, BakedEmissive = 2, EmissiveIsBlack = 4, AnyEmissive = 3 }

    /// <summary>A shader, known by name; property ids are a deterministic hash of the property name.</summary>
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> ByName = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();
        internal static readonly PropertySheet Globals = new PropertySheet();
        private static readonly HashSet<string> GlobalKeywords = new HashSet<string>();

        public int maximumLOD { get; set; }
        public static int globalMaximumLOD { get; set; }
        /// <summary>
        /// This stub always reports the shader as supported. Unity answers according to the
        /// hardware it runs on.
        /// </summary>
        public bool isSupported => true;
        public int renderQueue { get; set; } = 2000;
        /// <summary>
        /// There is always exactly one pass here. In Unity the count comes from the shader's actual
        /// passes.
        /// </summary>
        public int passCount => 1;

        /// <summary>The shader of that name (the stand-in knows every name asked for).</summary>
        public static Shader Find(string name)
        {
            // Any name, even one no shader has, gives a shader here; it is made on the first call
            // and the same object is returned after that. Unity returns null for a shader it
            // cannot find, so a null check on the result never fires with this stub.
            if (name == null)
            {
                return null;
            }
            if (!ByName.TryGetValue(name, out var s))
            {
                s = new Shader { name = name };
                ByName[name] = s;
            }
            return s;
        }

        public static int PropertyToID(string name)
        {
            lock (Ids)
            {
                if (!Ids.TryGetValue(name ?? string.Empty, out var id))
                {
                    id = Ids.Count + 1;
                    Ids[name ?? string.Empty] = id;
                }
                return id;
            }
        }

        /// <summary>
        /// Property lookup never finds anything here: the index is always -1 and the count is 0.
        /// Unity reads the property list the shader declares.
        /// </summary>
        public int FindPropertyIndex(string propertyName) => -1;
        public int GetPropertyCount() => 0;

        public static void SetGlobalFloat(string name, float value) => SetGlobalFloat(PropertyToID(name), value);
        public static void SetGlobalFloat(int id, float value) => Globals.Floats[id] = value;
        public static void SetGlobalInt(string name, int value) => SetGlobalInt(PropertyToID(name), value);
        public static void SetGlobalInt(int id, int value) => Globals.Ints[id] = value;
        public static void SetGlobalInteger(int id, int value) => Globals.Ints[id] = value;
        public static void SetGlobalVector(string name, Vector4 value) => SetGlobalVector(PropertyToID(name), value);
        public static void SetGlobalVector(int id, Vector4 value) => Globals.Vectors[id] = value;
        public static void SetGlobalColor(string name, Color value) => SetGlobalColor(PropertyToID(name), value);
        public static void SetGlobalColor(int id, Color value) => Globals.Colors[id] = value;
        public static void SetGlobalMatrix(string name, Matrix4x4 value) => SetGlobalMatrix(PropertyToID(name), value);
        public static void SetGlobalMatrix(int id, Matrix4x4 value) => Globals.Matrices[id] = value;
        public static void SetGlobalTexture(string name, Texture value) => SetGlobalTexture(PropertyToID(name), value);
        public static void SetGlobalTexture(int id, Texture value) => Globals.Textures[id] = value;
        public static void SetGlobalBuffer(int id, ComputeBuffer value) => Globals.Buffers[id] = value;
        public static void SetGlobalBuffer(string name, ComputeBuffer value) => SetGlobalBuffer(PropertyToID(name), value);
        public static void SetGlobalFloatArray(int id, float[] values) => Globals.FloatArrays[id] = values;
        public static void SetGlobalVectorArray(int id, Vector4[] values) => Globals.VectorArrays[id] = values;
        public static float GetGlobalFloat(string name) => Globals.GetFloat(PropertyToID(name));
        public static float GetGlobalFloat(int id) => Globals.GetFloat(id);
        public static int GetGlobalInt(int id) => Globals.GetInt(id);
        public static Vector4 GetGlobalVector(string name) => Globals.GetVector(PropertyToID(name));
        public static Vector4 GetGlobalVector(int id) => Globals.GetVector(id);
        public static Color GetGlobalColor(string name) => Globals.GetColor(PropertyToID(name));
        public static Color GetGlobalColor(int id) => Globals.GetColor(id);
        public static Texture GetGlobalTexture(string name) => Globals.GetTexture(PropertyToID(name));
        public static Texture GetGlobalTexture(int id) => Globals.GetTexture(id);
        public static void EnableKeyword(string keyword) => GlobalKeywords.Add(keyword);
        public static void DisableKeyword(string keyword) => GlobalKeywords.Remove(keyword);
        public static bool IsKeywordEnabled(string keyword) => GlobalKeywords.Contains(keyword);
        /// <summary>
        /// Empty body. Unity compiles and loads the shader variants here.
        /// </summary>
        public static void WarmupAllShaders() { }
    }

    /// <summary>A material: a shader and the property values set on it.</summary>
    public class Material : Object
    {
        internal readonly PropertySheet Sheet = new PropertySheet();
        private readonly HashSet<string> _keywords = new HashSet<string>();
        private readonly Dictionary<string, bool> _passes = new Dictionary<string, bool>();
        private readonly Dictionary<string, string> _tags = new Dictionary<string, string>();
        private int _renderQueue = -1;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : string.Empty;
        }

        public Material(Material source)
        {
            if (source != null)
            {
                shader = source.shader;
                name = source.name;
                CopyPropertiesFromMaterial(source);
            }
        }

        public Shader shader { get; set; }
        public int renderQueue { get => _renderQueue >= 0 ? _renderQueue : (shader != null ? shader.renderQueue : 2000); set => _renderQueue = value; }
        public MaterialGlobalIlluminationFlags globalIlluminationFlags { get; set; }
        public bool enableInstancing { get; set; }
        public bool doubleSidedGI { get; set; }
        public int passCount => 1;
        public string[] shaderKeywords
        {
            get => new List<string>(_keywords).ToArray();
            set
            {
                _keywords.Clear();
                foreach (var k in value ?? new string[0]) _keywords.Add(k);
            }
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            Sheet.CopyFrom(mat.Sheet);
            _keywords.Clear();
            foreach (var k in mat._keywords) _keywords.Add(k);
            _renderQueue = mat._renderQueue;
        }

        public bool HasProperty(string name) => HasProperty(Shader.PropertyToID(name));
        /// <summary>
        /// True only after a value of any kind has been set under this id on the material. In Unity
        /// the answer depends on whether the shader declares the property, so a property the shader
        /// declares but that was never set reads false here.
        /// </summary>
        public bool HasProperty(int id) => Sheet.Has(id);
        public bool HasFloat(string name) => HasFloat(Shader.PropertyToID(name));
        public bool HasFloat(int id) => Sheet.Floats.ContainsKey(id);
        public bool HasInt(int id) => Sheet.Ints.ContainsKey(id);
        public bool HasColor(string name) => HasColor(Shader.PropertyToID(name));
        public bool HasColor(int id) => Sheet.Colors.ContainsKey(id);
        public bool HasVector(string name) => HasVector(Shader.PropertyToID(name));
        public bool HasVector(int id) => Sheet.Vectors.ContainsKey(id);
        public bool HasTexture(string name) => HasTexture(Shader.PropertyToID(name));
        public bool HasTexture(int id) => Sheet.Textures.ContainsKey(id);

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int id, float value) => Sheet.Floats[id] = value;
        public void SetInt(string name, int value) => SetInt(Shader.PropertyToID(name), value);
        public void SetInt(int id, int value) => Sheet.Ints[id] = value;
        public void SetInteger(string name, int value) => SetInt(name, value);
        public void SetInteger(int id, int value) => SetInt(id, value);
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int id, Color value) => Sheet.Colors[id] = value;
        public void SetVector(string name, Vector4 value) => SetVector(Shader.PropertyToID(name), value);
        public void SetVector(int id, Vector4 value) => Sheet.Vectors[id] = value;
        public void SetMatrix(string name, Matrix4x4 value) => SetMatrix(Shader.PropertyToID(name), value);
        public void SetMatrix(int id, Matrix4x4 value) => Sheet.Matrices[id] = value;
        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int id, Texture value) => Sheet.Textures[id] = value;
        public void SetBuffer(string name, ComputeBuffer value) => SetBuffer(Shader.PropertyToID(name), value);
        public void SetBuffer(int id, ComputeBuffer value) => Sheet.Buffers[id] = value;
        public void SetFloatArray(string name, float[] values) => Sheet.FloatArrays[Shader.PropertyToID(name)] = values;
        public void SetFloatArray(int id, float[] values) => Sheet.FloatArrays[id] = values;
        public void SetVectorArray(string name, Vector4[] values) => Sheet.VectorArrays[Shader.PropertyToID(name)] = values;
        public void SetVectorArray(int id, Vector4[] values) => Sheet.VectorArrays[id] = values;
        /// <summary>
        /// Offset and scale are kept under their own separate ids here. In Unity they live in the
        /// single "_ST" vector of the texture, so setting that vector directly does not change what
        /// GetTextureOffset or GetTextureScale return in this stub.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value) => Sheet.Vectors[Shader.PropertyToID(name + "_ST_Offset")] = value;
        public void SetTextureScale(string name, Vector2 value) => Sheet.Vectors[Shader.PropertyToID(name + "_ST_Scale")] = value;
        public Vector2 GetTextureOffset(string name) => Sheet.GetVector(Shader.PropertyToID(name + "_ST_Offset"));
        public Vector2 GetTextureScale(string name) => Sheet.Vectors.TryGetValue(Shader.PropertyToID(name + "_ST_Scale"), out var v) ? (Vector2)v : Vector2.one;

        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int id) => Sheet.GetFloat(id);
        public int GetInt(string name) => GetInt(Shader.PropertyToID(name));
        public int GetInt(int id) => Sheet.GetInt(id);
        public int GetInteger(string name) => GetInt(name);
        public int GetInteger(int id) => GetInt(id);
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public Color GetColor(int id) => Sheet.GetColor(id);
        public Vector4 GetVector(string name) => GetVector(Shader.PropertyToID(name));
        public Vector4 GetVector(int id) => Sheet.GetVector(id);
        public Matrix4x4 GetMatrix(string name) => Sheet.GetMatrix(Shader.PropertyToID(name));
        public Matrix4x4 GetMatrix(int id) => Sheet.GetMatrix(id);
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
        public Texture GetTexture(int id) => Sheet.GetTexture(id);

        public void EnableKeyword(string keyword) => _keywords.Add(keyword);
        public void DisableKeyword(string keyword) => _keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => _keywords.Contains(keyword);
        public void SetKeyword(string keyword, bool value)
        {
            if (value) EnableKeyword(keyword); else DisableKeyword(keyword);
        }
        public void SetShaderPassEnabled(string passName, bool enabled) => _passes[passName] = enabled;
        public bool GetShaderPassEnabled(string passName) => !_passes.TryGetValue(passName, out var e) || e;
        public void SetOverrideTag(string tag, string val) => _tags[tag] = val;
        /// <summary>
        /// Only tags set through SetOverrideTag are seen here, and searchFallbacks is ignored.
        /// Unity also reads the tags that the shader's subshaders declare.
        /// </summary>
        public string GetTag(string tag, bool searchFallbacks, string defaultValue = "") => _tags.TryGetValue(tag, out var v) ? v : defaultValue;
        /// <summary>
        /// FindPass always gives -1, so no pass is ever found. SetPass activates nothing but always
        /// reports success, whereas Unity sets the pass up for drawing.
        /// </summary>
        public int FindPass(string passName) => -1;
        public bool SetPass(int pass) => true;
        public void Lerp(Material start, Material end, float t)
        {
            foreach (var p in end.Sheet.Floats)
            {
                float a = start.Sheet.GetFloat(p.Key);
                Sheet.Floats[p.Key] = a + (p.Value - a) * t;
            }
            foreach (var p in end.Sheet.Colors)
            {
                Sheet.Colors[p.Key] = Color.Lerp(start.Sheet.GetColor(p.Key), p.Value, t);
            }
        }
    }

    /// <summary>Per-renderer property overrides, kept by id.</summary>
    public sealed class MaterialPropertyBlock
    {
        internal readonly PropertySheet Sheet = new PropertySheet();

        public bool isEmpty => !(Sheet.Floats.Count > 0 || Sheet.Ints.Count > 0 || Sheet.Vectors.Count > 0 || Sheet.Colors.Count > 0 || Sheet.Matrices.Count > 0 || Sheet.Textures.Count > 0 || Sheet.Buffers.Count > 0);
        public void Clear() => Sheet.Clear();
        public bool HasProperty(string name) => Sheet.Has(Shader.PropertyToID(name));
        public bool HasProperty(int id) => Sheet.Has(id);
        public bool HasFloat(int id) => Sheet.Floats.ContainsKey(id);
        public bool HasColor(int id) => Sheet.Colors.ContainsKey(id);
        public bool HasVector(int id) => Sheet.Vectors.ContainsKey(id);
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int id, float value) => Sheet.Floats[id] = value;
        public void SetInt(string name, int value) => SetInt(Shader.PropertyToID(name), value);
        public void SetInt(int id, int value) => Sheet.Ints[id] = value;
        public void SetInteger(int id, int value) => Sheet.Ints[id] = value;
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int id, Color value) => Sheet.Colors[id] = value;
        public void SetVector(string name, Vector4 value) => SetVector(Shader.PropertyToID(name), value);
        public void SetVector(int id, Vector4 value) => Sheet.Vectors[id] = value;
        public void SetMatrix(string name, Matrix4x4 value) => SetMatrix(Shader.PropertyToID(name), value);
        public void SetMatrix(int id, Matrix4x4 value) => Sheet.Matrices[id] = value;
        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int id, Texture value) => Sheet.Textures[id] = value;
        public void SetBuffer(string name, ComputeBuffer value) => SetBuffer(Shader.PropertyToID(name), value);
        public void SetBuffer(int id, ComputeBuffer value) => Sheet.Buffers[id] = value;
        public void SetFloatArray(string name, float[] values) => Sheet.FloatArrays[Shader.PropertyToID(name)] = values;
        public void SetFloatArray(int id, float[] values) => Sheet.FloatArrays[id] = values;
        public void SetVectorArray(string name, Vector4[] values) => Sheet.VectorArrays[Shader.PropertyToID(name)] = values;
        public void SetVectorArray(int id, Vector4[] values) => Sheet.VectorArrays[id] = values;
        public float GetFloat(string name) => Sheet.GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int id) => Sheet.GetFloat(id);
        public int GetInt(int id) => Sheet.GetInt(id);
        public Color GetColor(string name) => Sheet.GetColor(Shader.PropertyToID(name));
        public Color GetColor(int id) => Sheet.GetColor(id);
        public Vector4 GetVector(string name) => Sheet.GetVector(Shader.PropertyToID(name));
        public Vector4 GetVector(int id) => Sheet.GetVector(id);
        public Matrix4x4 GetMatrix(int id) => Sheet.GetMatrix(id);
        public Texture GetTexture(string name) => Sheet.GetTexture(Shader.PropertyToID(name));
        public Texture GetTexture(int id) => Sheet.GetTexture(id);
        internal void CopyFrom(MaterialPropertyBlock other) => Sheet.CopyFrom(other.Sheet);
    }

    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
    public enum MotionVectorGenerationMode { Camera, Object, ForceNoMotion }

    /// <summary>A renderer: its materials, property block and flags are kept; bounds follow its transform.</summary>
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool _instanced;
        private readonly Dictionary<int, MaterialPropertyBlock> _blocks = new Dictionary<int, MaterialPropertyBlock>();
        private Bounds? _bounds;

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Here this only means the renderer is enabled and its object is active. In Unity it means
        /// a camera currently sees the renderer after culling, so an enabled renderer that is out
        /// of view still reads true here.
        /// </summary>
        public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public bool forceRenderingOff { get; set; }
        public bool allowOcclusionWhenDynamic { get; set; } = true;
        public uint renderingLayerMask { get; set; } = 1;
        public int rendererPriority { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
        public MotionVectorGenerationMode motionVectorGenerationMode { get; set; }
        public Transform probeAnchor { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; }
        /// <summary>
        /// This is always false here. Unity reports true for a renderer that static batching has
        /// combined.
        /// </summary>
        public bool isPartOfStaticBatch => false;
        public Matrix4x4 localToWorldMatrix => transform != null ? transform.localToWorldMatrix : Matrix4x4.identity;
        public Matrix4x4 worldToLocalMatrix => transform != null ? transform.worldToLocalMatrix : Matrix4x4.identity;

        public Bounds bounds
        {
            // Unless bounds were set, this is a zero-size box at the transform's position. Unity
            // computes the world-space box that encloses the rendered mesh.
            get => _bounds ?? new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero);
            set => _bounds = value;
        }

        public Bounds localBounds { get; set; }
        public void ResetBounds() => _bounds = null;

        public Material sharedMaterial
        {
            get => _materials.Length > 0 ? _materials[0] : null;
            set
            {
                if (_materials.Length == 0) _materials = new Material[1];
                _materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])_materials.Clone();
            set => _materials = value == null ? new Material[0] : (Material[])value.Clone();
        }

        /// <summary>The renderer's own copy of its first material (made on first use, as the engine does).</summary>
        public Material material
        {
            get
            {
                Instance();
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                _instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return sharedMaterials;
            }
            set
            {
                sharedMaterials = value;
                _instanced = true;
            }
        }

        private void Instance()
        {
            if (_instanced)
            {
                return;
            }
            _instanced = true;
            for (int i = 0; i < _materials.Length; i++)
            {
                if (_materials[i] != null)
                {
                    var copy = new Material(_materials[i]);
                    copy.name = _materials[i].name + " (Instance)";
                    _materials[i] = copy;
                }
            }
        }

        public void GetMaterials(List<Material> m)
        {
            m.Clear();
            m.AddRange(materials);
        }

        public void GetSharedMaterials(List<Material> m)
        {
            m.Clear();
            m.AddRange(_materials);
        }

        public void SetMaterials(List<Material> materials) => this.materials = materials.ToArray();
        public void SetSharedMaterials(List<Material> materials) => sharedMaterials = materials.ToArray();

        public bool HasPropertyBlock() => _blocks.Count > 0;
        public void SetPropertyBlock(MaterialPropertyBlock properties) => SetPropertyBlock(properties, -1);

        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex)
        {
            if (properties == null)
            {
                _blocks.Remove(materialIndex);
                return;
            }
            var copy = new MaterialPropertyBlock();
            copy.CopyFrom(properties);
            _blocks[materialIndex] = copy;
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest) => GetPropertyBlock(dest, -1);

        public void GetPropertyBlock(MaterialPropertyBlock dest, int materialIndex)
        {
            if (_blocks.TryGetValue(materialIndex, out var b))
            {
                dest.CopyFrom(b);
            }
            else
            {
                dest.Clear();
            }
        }
    }

    public class MeshRenderer : Renderer
    {
        public Mesh additionalVertexStreams { get; set; }
    }

    public class MeshFilter : Component
    {
        private Mesh _mesh;
        public Mesh sharedMesh { get => _mesh; set => _mesh = value; }
        /// <summary>
        /// This returns the shared mesh itself, just like sharedMesh. In Unity, reading mesh first
        /// makes a copy for this filter, so edits through this property here also reach every other
        /// user of the mesh.
        /// </summary>
        public Mesh mesh { get => _mesh; set => _mesh = value; }
    }

    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

    /// <summary>A skinned renderer: mesh, bones and blend shape weights kept; BakeMesh copies the shared mesh.</summary>
    public class SkinnedMeshRenderer : Renderer
    {
        private readonly Dictionary<int, float> _weights = new Dictionary<int, float>();
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public bool skinnedMotionVectors { get; set; } = true;
        public SkinQuality quality { get; set; }
        public void SetBlendShapeWeight(int index, float value) => _weights[index] = value;
        public float GetBlendShapeWeight(int index) => _weights.TryGetValue(index, out var w) ? w : 0f;

        public void BakeMesh(Mesh mesh) => BakeMesh(mesh, false);

        public void BakeMesh(Mesh mesh, bool useScale)
        {
            // This only copies the shared mesh as it is: bones, blend shape weights and useScale
            // are ignored. Unity bakes the deformed, skinned pose. When no shared mesh is set, the
            // target mesh is left untouched.
            if (sharedMesh != null)
            {
                mesh.CopyFrom(sharedMesh);
            }
        }
    }

    public struct BoneWeight
    {
        public float weight0 { get; set; }
        public float weight1 { get; set; }
        public float weight2 { get; set; }
        public float weight3 { get; set; }
        public int boneIndex0 { get; set; }
        public int boneIndex1 { get; set; }
        public int boneIndex2 { get; set; }
        public int boneIndex3 { get; set; }
    }

    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    /// <summary>A mesh: vertex streams and sub-mesh indices kept as set; bounds and normals really recalculated.</summary>
    public sealed class Mesh : Object
    {
        private sealed class SubMesh
        {
            public int[] Indices = new int[0];
            public MeshTopology Topology = MeshTopology.Triangles;
            public int BaseVertex;
        }

        private Vector3[] _vertices = new Vector3[0];
        private Vector3[] _normals = new Vector3[0];
        private Vector4[] _tangents = new Vector4[0];
        private Color[] _colors = new Color[0];
        private readonly Dictionary<int, List<Vector4>> _uvs = new Dictionary<int, List<Vector4>>();
        private List<SubMesh> _subMeshes = new List<SubMesh> { new SubMesh() };

        public Mesh()
        {
            name = string.Empty;
        }

        public IndexFormat indexFormat { get; set; }
        public Bounds bounds { get; set; }
        public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
        public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
        public Matrix4x4[] bindPoses { get => bindposes; set => bindposes = value; }
        /// <summary>
        /// These are fixed values here: no blend shapes, one vertex buffer, and always readable,
        /// even after UploadMeshData(true). In Unity that call makes the mesh unreadable.
        /// </summary>
        public int blendShapeCount => 0;
        public bool isReadable => true;
        public int vertexCount => _vertices.Length;
        public int vertexBufferCount => 1;
        public int vertexAttributeCount => 1 + (_normals.Length > 0 ? 1 : 0) + (_tangents.Length > 0 ? 1 : 0) + (_colors.Length > 0 ? 1 : 0) + _uvs.Count;

        public int subMeshCount
        {
            get => _subMeshes.Count;
            set
            {
                while (_subMeshes.Count < value) _subMeshes.Add(new SubMesh());
                while (_subMeshes.Count > value && _subMeshes.Count > 0) _subMeshes.RemoveAt(_subMeshes.Count - 1);
            }
        }

        public Vector3[] vertices { get => (Vector3[])_vertices.Clone(); set => _vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])_normals.Clone(); set => _normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        public Vector4[] tangents { get => (Vector4[])_tangents.Clone(); set => _tangents = value == null ? new Vector4[0] : (Vector4[])value.Clone(); }
        public Color[] colors { get => (Color[])_colors.Clone(); set => _colors = value == null ? new Color[0] : (Color[])value.Clone(); }

        public Color32[] colors32
        {
            get => Array.ConvertAll(_colors, c => (Color32)c);
            set => _colors = value == null ? new Color[0] : Array.ConvertAll(value, c => (Color)c);
        }

        public int[] triangles
        {
            get
            {
                var all = new List<int>();
                foreach (var s in _subMeshes)
                {
                    if (s.Topology == MeshTopology.Triangles) all.AddRange(s.Indices);
                }
                return all.ToArray();
            }
            set
            {
                _subMeshes = new List<SubMesh> { new SubMesh { Indices = value == null ? new int[0] : (int[])value.Clone() } };
                RecalculateBounds();
            }
        }

        private Vector2[] GetUV2(int channel) => _uvs.TryGetValue(channel, out var l) ? l.ConvertAll(v => (Vector2)v).ToArray() : new Vector2[0];
        private void SetUV2(int channel, Vector2[] uvs)
        {
            if (uvs == null) _uvs.Remove(channel);
            else _uvs[channel] = new List<Vector2>(uvs).ConvertAll(v => (Vector4)v);
        }

        public Vector2[] uv { get => GetUV2(0); set => SetUV2(0, value); }
        public Vector2[] uv2 { get => GetUV2(1); set => SetUV2(1, value); }
        public Vector2[] uv3 { get => GetUV2(2); set => SetUV2(2, value); }
        public Vector2[] uv4 { get => GetUV2(3); set => SetUV2(3, value); }
        public Vector2[] uv5 { get => GetUV2(4); set => SetUV2(4, value); }
        public Vector2[] uv6 { get => GetUV2(5); set => SetUV2(5, value); }
        public Vector2[] uv7 { get => GetUV2(6); set => SetUV2(6, value); }
        public Vector2[] uv8 { get => GetUV2(7); set => SetUV2(7, value); }

        public void Clear() => Clear(true);

        public void Clear(bool keepVertexLayout)
        {
            // keepVertexLayout is ignored. Every stream, every UV channel and all sub-meshes are
            // dropped, one empty triangle sub-mesh is left, and bounds are reset to default. Bone
            // weights and bind poses are kept.
            _vertices = new Vector3[0];
            _normals = new Vector3[0];
            _tangents = new Vector4[0];
            _colors = new Color[0];
            _uvs.Clear();
            _subMeshes = new List<SubMesh> { new SubMesh() };
            bounds = default;
        }

        public void MarkDynamic() { }
        public void MarkModified() { }
        /// <summary>
        /// These bodies are empty, so nothing is uploaded, optimized or reordered. Data stays
        /// exactly as it was set, whereas Unity's Optimize calls may reorder indices and vertices.
        /// </summary>
        public void UploadMeshData(bool markNoLongerReadable) { }
        public void Optimize() { }
        public void OptimizeIndexBuffers() { }
        public void OptimizeReorderVertexBuffer() { }

        public void SetVertices(List<Vector3> inVertices) => _vertices = inVertices.ToArray();
        public void SetVertices(Vector3[] inVertices) => vertices = inVertices;
        public void SetVertices(List<Vector3> inVertices, int start, int length) => _vertices = inVertices.GetRange(start, length).ToArray();
        public void SetVertices(Vector3[] inVertices, int start, int length) { _vertices = new Vector3[length]; Array.Copy(inVertices, start, _vertices, 0, length); }
        public void GetVertices(List<Vector3> v) { v.Clear(); v.AddRange(_vertices); }
        public void SetNormals(List<Vector3> inNormals) => _normals = inNormals.ToArray();
        public void SetNormals(Vector3[] inNormals) => normals = inNormals;
        public void GetNormals(List<Vector3> n) { n.Clear(); n.AddRange(_normals); }
        public void SetTangents(List<Vector4> inTangents) => _tangents = inTangents.ToArray();
        public void SetTangents(Vector4[] inTangents) => tangents = inTangents;
        public void SetColors(List<Color> inColors) => _colors = inColors.ToArray();
        public void SetColors(Color[] inColors) => colors = inColors;
        public void SetColors(List<Color32> inColors) => _colors = inColors.ConvertAll(c => (Color)c).ToArray();
        public void SetColors(Color32[] inColors) => colors32 = inColors;
        public void GetColors(List<Color> c) { c.Clear(); c.AddRange(_colors); }
        public void SetUVs(int channel, List<Vector2> uvs) => _uvs[channel] = uvs.ConvertAll(v => (Vector4)v);
        public void SetUVs(int channel, List<Vector3> uvs) => _uvs[channel] = uvs.ConvertAll(v => (Vector4)v);
        public void SetUVs(int channel, List<Vector4> uvs) => _uvs[channel] = new List<Vector4>(uvs);
        public void SetUVs(int channel, Vector2[] uvs) => SetUV2(channel, uvs);
        public void SetUVs(int channel, Vector3[] uvs) => _uvs[channel] = new List<Vector3>(uvs).ConvertAll(v => (Vector4)v);
        public void SetUVs(int channel, Vector4[] uvs) => _uvs[channel] = new List<Vector4>(uvs);
        public void GetUVs(int channel, List<Vector2> uvs) { uvs.Clear(); if (_uvs.TryGetValue(channel, out var l)) uvs.AddRange(l.ConvertAll(v => (Vector2)v)); }
        public void GetUVs(int channel, List<Vector3> uvs) { uvs.Clear(); if (_uvs.TryGetValue(channel, out var l)) uvs.AddRange(l.ConvertAll(v => (Vector3)v)); }
        public void GetUVs(int channel, List<Vector4> uvs) { uvs.Clear(); if (_uvs.TryGetValue(channel, out var l)) uvs.AddRange(l); }

        public void SetTriangles(int[] tris, int submesh, bool calculateBounds = true, int baseVertex = 0) => SetIndices(tris, MeshTopology.Triangles, submesh, calculateBounds, baseVertex);
        public void SetTriangles(List<int> tris, int submesh, bool calculateBounds = true, int baseVertex = 0) => SetIndices(tris.ToArray(), MeshTopology.Triangles, submesh, calculateBounds, baseVertex);

        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds = true, int baseVertex = 0)
        {
            if (submesh >= subMeshCount) subMeshCount = submesh + 1;
            _subMeshes[submesh] = new SubMesh { Indices = (int[])indices.Clone(), Topology = topology, BaseVertex = baseVertex };
            if (calculateBounds) RecalculateBounds();
        }

        public void SetIndices(List<int> indices, MeshTopology topology, int submesh, bool calculateBounds = true, int baseVertex = 0) => SetIndices(indices.ToArray(), topology, submesh, calculateBounds, baseVertex);
        public int[] GetTriangles(int submesh) => _subMeshes[submesh].Topology == MeshTopology.Triangles ? (int[])_subMeshes[submesh].Indices.Clone() : new int[0];
        public void GetTriangles(List<int> triangles, int submesh) { triangles.Clear(); triangles.AddRange(GetTriangles(submesh)); }
        public int[] GetIndices(int submesh) => (int[])_subMeshes[submesh].Indices.Clone();
        public void GetIndices(List<int> indices, int submesh) { indices.Clear(); indices.AddRange(_subMeshes[submesh].Indices); }
        public MeshTopology GetTopology(int submesh) => _subMeshes[submesh].Topology;
        public uint GetIndexCount(int submesh) => (uint)_subMeshes[submesh].Indices.Length;

        public uint GetIndexStart(int submesh)
        {
            uint start = 0;
            for (int i = 0; i < submesh; i++) start += (uint)_subMeshes[i].Indices.Length;
            return start;
        }

        public uint GetBaseVertex(int submesh) => (uint)_subMeshes[submesh].BaseVertex;

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0)
            {
                bounds = default;
                return;
            }
            Vector3 min = _vertices[0], max = _vertices[0];
            foreach (var v in _vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        public void RecalculateNormals()
        {
            var n = new Vector3[_vertices.Length];
            foreach (var s in _subMeshes)
            {
                if (s.Topology != MeshTopology.Triangles) continue;
                for (int i = 0; i + 2 < s.Indices.Length; i += 3)
                {
                    int a = s.Indices[i] + s.BaseVertex, b = s.Indices[i + 1] + s.BaseVertex, c = s.Indices[i + 2] + s.BaseVertex;
                    if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
                    var f = Vector3.Cross(_vertices[b] - _vertices[a], _vertices[c] - _vertices[a]);
                    n[a] += f;
                    n[b] += f;
                    n[c] += f;
                }
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            _normals = n;
        }

        public void RecalculateTangents()
        {
            // Tangents here are all zero, one per vertex. Unity computes them from the mesh's
            // normals and UVs.
            _tangents = new Vector4[_vertices.Length];
        }

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            // mergeSubMeshes is ignored: the result is always one triangle sub-mesh, built from
            // positions and indices only. Normals, tangents, colours and UVs of the sources are
            // dropped, whereas Unity carries them over and, when mergeSubMeshes is false, keeps
            // one sub-mesh per instance. Bounds are recalculated by the triangles setter.
            var verts = new List<Vector3>();
            var tris = new List<int>();
            foreach (var ci in combine)
            {
                if (ci.mesh == null) continue;
                int offset = verts.Count;
                foreach (var v in ci.mesh._vertices) verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(v) : v);
                foreach (var t in ci.mesh.GetIndices(ci.subMeshIndex)) tris.Add(t + offset);
            }
            Clear();
            _vertices = verts.ToArray();
            triangles = tris.ToArray();
        }

        internal void CopyFrom(Mesh m)
        {
            _vertices = (Vector3[])m._vertices.Clone();
            _normals = (Vector3[])m._normals.Clone();
            _tangents = (Vector4[])m._tangents.Clone();
            _colors = (Color[])m._colors.Clone();
            _uvs.Clear();
            foreach (var p in m._uvs) _uvs[p.Key] = new List<Vector4>(p.Value);
            _subMeshes = m._subMeshes.ConvertAll(s => new SubMesh { Indices = (int[])s.Indices.Clone(), Topology = s.Topology, BaseVertex = s.BaseVertex });
            bounds = m.bounds;
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
    public enum IndexFormat { UInt16 = 0, UInt32 = 1 }
}
