// Stand-in for Unity's rendering core (UnityEngine.Rendering): command buffers that record nothing, render pipeline assets and manager, render targets and handles; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Experimental.Rendering;

namespace UnityEngine.Rendering
{
    public enum CameraEvent { BeforeDepthTexture, AfterDepthTexture, BeforeDepthNormalsTexture, AfterDepthNormalsTexture, BeforeGBuffer, AfterGBuffer, BeforeLighting, AfterLighting, BeforeFinalPass, AfterFinalPass, BeforeForwardOpaque, AfterForwardOpaque, BeforeImageEffectsOpaque, AfterImageEffectsOpaque, BeforeSkybox, AfterSkybox, BeforeForwardAlpha, AfterForwardAlpha, BeforeImageEffects, AfterImageEffects, AfterEverything, BeforeReflections, AfterReflections, BeforeHaloAndLensFlares, AfterHaloAndLensFlares }
    public enum ComputeQueueType { Default = 0, Background = 1, Urgent = 2 }
    public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
    public enum DefaultReflectionMode { Skybox, Custom }
    public enum ReflectionProbeMode { Baked = 0, Realtime = 1, Custom = 2 }
    public enum ReflectionProbeRefreshMode { OnAwake = 0, EveryFrame = 1, ViaScripting = 2 }
    public enum ReflectionProbeTimeSlicingMode { AllFacesAtOnce = 0, IndividualFaces = 1, NoTimeSlicing = 2 }
    public enum BuiltinRenderTextureType { PropertyName = -4, BufferPtr = -3, RenderTexture = -2, BindableTexture = -1, None = 0, CurrentActive = 1, CameraTarget = 2, Depth = 3, DepthNormals = 4, ResolvedDepth = 5, GBuffer0 = 10, GBuffer1 = 11, GBuffer2 = 12, GBuffer3 = 13, Reflections = 14, MotionVectors = 15 }
    public enum CompareFunction { Disabled = 0, Never = 1, Less = 2, Equal = 3, LessEqual = 4, Greater = 5, NotEqual = 6, GreaterEqual = 7, Always = 8 }
    public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
    public enum CullMode { Off = 0, Front = 1, Back = 2 }
    public enum ClearFlag { None = 0, Color = 1, Depth = 2, Stencil = 4, DepthStencil = 6, ColorStencil = 5, All = 7 }
    public enum RenderQueue { Background = 1000, Geometry = 2000, AlphaTest = 2450, GeometryLast = 2500, Transparent = 3000, Overlay = 4000 }
    public enum GraphicsDeviceType { Direct3D11 = 2, Null = 4, OpenGLES3 = 11, Metal = 16, OpenGLCore = 17, Direct3D12 = 18, Vulkan = 21 }
    public enum OpenGLESVersion { None }
    public enum RenderBufferLoadAction { Load = 0, Clear = 1, DontCare = 2 }
    public enum RenderBufferStoreAction { Store = 0, Resolve = 1, StoreAndResolve = 2, DontCare = 3 }

    /// <summary>A render target named by id, type or texture.</summary>
    public struct RenderTargetIdentifier : IEquatable<RenderTargetIdentifier>
    {
        private readonly BuiltinRenderTextureType _type;
        private readonly int _id;
        private readonly Texture _tex;

        public RenderTargetIdentifier(BuiltinRenderTextureType type)
        {
            _type = type;
            _id = -1;
            _tex = null;
        }

        public RenderTargetIdentifier(int nameID)
        {
            _type = BuiltinRenderTextureType.PropertyName;
            _id = nameID;
            _tex = null;
        }

        public RenderTargetIdentifier(string name) : this(Shader.PropertyToID(name))
        {
        }

        public RenderTargetIdentifier(Texture tex)
        {
            _type = BuiltinRenderTextureType.RenderTexture;
            _id = -1;
            _tex = tex;
        }

        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) => new RenderTargetIdentifier(type);
        public static implicit operator RenderTargetIdentifier(int nameID) => new RenderTargetIdentifier(nameID);
        public static implicit operator RenderTargetIdentifier(string name) => new RenderTargetIdentifier(name);
        public static implicit operator RenderTargetIdentifier(Texture tex) => new RenderTargetIdentifier(tex);
        public static implicit operator RenderTargetIdentifier(RenderTexture tex) => new RenderTargetIdentifier(tex);
        public bool Equals(RenderTargetIdentifier o) => _type == o._type && _id == o._id && ReferenceEquals(_tex, o._tex);
        public override bool Equals(object obj) => obj is RenderTargetIdentifier o && Equals(o);
        public override int GetHashCode() => ((int)_type * 397) ^ _id ^ (_tex != null ? _tex.GetHashCode() : 0);
        public static bool operator ==(RenderTargetIdentifier a, RenderTargetIdentifier b) => a.Equals(b);
        public static bool operator !=(RenderTargetIdentifier a, RenderTargetIdentifier b) => !a.Equals(b);
    }

    /// <summary>The answer of an asynchronous GPU read: the stand-in answers at once with the buffer's data.</summary>
    public struct AsyncGPUReadbackRequest
    {
        internal Array Data;
        /// <summary>
        /// done is true from the moment the request exists, whereas in Unity it stays false until
        /// the GPU read completes.
        /// </summary>
        public bool done => true;
        public bool hasError => Data == null;
        public int layerCount => 1;
        public int layer => 0;
        public int layerDataSize => 0;
        public int width { get; internal set; }
        public int height => 1;
        public int depth => 1;
        public void Update() { }
        public void WaitForCompletion() { }

        public Unity.Collections.NativeArray<T> GetData<T>(int layer = 0) where T : struct
        {
            var arr = Data as T[];
            return new Unity.Collections.NativeArray<T>(arr ?? new T[0], Unity.Collections.Allocator.Temp);
        }
    }

    public static class AsyncGPUReadback
    {
        public static AsyncGPUReadbackRequest Request(ComputeBuffer src, Action<AsyncGPUReadbackRequest> callback = null)
        {
            var r = new AsyncGPUReadbackRequest();
            // Both overloads run the callback at once, inside Request, with a request that has no
            // Data, so it reports hasError. Unity calls back in a later frame once the read
            // finishes.
            callback?.Invoke(r);
            return r;
        }

        public static AsyncGPUReadbackRequest Request(Texture src, int mipIndex = 0, Action<AsyncGPUReadbackRequest> callback = null)
        {
            var r = new AsyncGPUReadbackRequest();
            callback?.Invoke(r);
            return r;
        }

        public static void WaitAllRequests() { }
    }

    /// <summary>A list of rendering commands: calls are recorded by name only (no GPU), so that tests can see what was asked.</summary>
    public class CommandBuffer : IDisposable
    {
        private readonly List<string> _commands = new List<string>();

        public string name { get; set; }
        /// <summary>
        /// This is a fixed 16 bytes per recorded name, not a real size. Calls that forward straight
        /// to Shader or ComputeShader add nothing to it.
        /// </summary>
        public int sizeInBytes => _commands.Count * 16;
        public IReadOnlyList<string> Commands => _commands;

        private void Add(string command) => _commands.Add(command);

        public void Clear() => _commands.Clear();
        public void Release() => _commands.Clear();
        public void Dispose() => Release();
        public void BeginSample(string name) => Add("BeginSample " + name);
        public void EndSample(string name) => Add("EndSample " + name);
        /// <summary>
        /// Unlike Unity, where the global is set only when the buffer executes, this writes the
        /// Shader global at once and records nothing. The value is therefore visible before any
        /// execution and never appears in Commands. The same holds for the other global setters and
        /// the keyword calls that forward to Shader.
        /// </summary>
        public void SetGlobalFloat(int nameID, float value) => Shader.SetGlobalFloat(nameID, value);
        public void SetGlobalFloat(string name, float value) => Shader.SetGlobalFloat(name, value);
        public void SetGlobalInt(int nameID, int value) => Shader.SetGlobalInt(nameID, value);
        public void SetGlobalInt(string name, int value) => Shader.SetGlobalInt(name, value);
        public void SetGlobalVector(int nameID, Vector4 value) => Shader.SetGlobalVector(nameID, value);
        public void SetGlobalVector(string name, Vector4 value) => Shader.SetGlobalVector(name, value);
        public void SetGlobalColor(int nameID, Color value) => Shader.SetGlobalColor(nameID, value);
        public void SetGlobalColor(string name, Color value) => Shader.SetGlobalColor(name, value);
        public void SetGlobalMatrix(int nameID, Matrix4x4 value) => Shader.SetGlobalMatrix(nameID, value);
        public void SetGlobalTexture(int nameID, RenderTargetIdentifier value) => Add("SetGlobalTexture " + nameID);
        public void SetGlobalTexture(string name, RenderTargetIdentifier value) => Add("SetGlobalTexture " + name);
        public void SetGlobalBuffer(int nameID, ComputeBuffer value) => Shader.SetGlobalBuffer(nameID, value);
        public void SetGlobalBuffer(string name, ComputeBuffer value) => Shader.SetGlobalBuffer(name, value);
        public void EnableShaderKeyword(string keyword) => Shader.EnableKeyword(keyword);
        public void DisableShaderKeyword(string keyword) => Shader.DisableKeyword(keyword);
        public void SetRenderTarget(RenderTargetIdentifier rt) => Add("SetRenderTarget");
        public void SetRenderTarget(RenderTargetIdentifier rt, int mipLevel) => Add("SetRenderTarget");
        public void SetRenderTarget(RenderTargetIdentifier color, RenderTargetIdentifier depth) => Add("SetRenderTarget");
        public void SetRenderTarget(RenderTargetIdentifier rt, RenderBufferLoadAction loadAction, RenderBufferStoreAction storeAction) => Add("SetRenderTarget");
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f) => Add("ClearRenderTarget");
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer = 0, FilterMode filter = FilterMode.Point, RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default, int antiAliasing = 1, bool enableRandomWrite = false) => Add("GetTemporaryRT " + nameID);
        public void GetTemporaryRT(int nameID, RenderTextureDescriptor desc, FilterMode filter = FilterMode.Point) => Add("GetTemporaryRT " + nameID);
        public void ReleaseTemporaryRT(int nameID) => Add("ReleaseTemporaryRT " + nameID);
        public void Blit(Texture source, RenderTargetIdentifier dest) => Add("Blit");
        public void Blit(Texture source, RenderTargetIdentifier dest, Material mat, int pass = -1) => Add("Blit");
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) => Add("Blit");
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat, int pass = -1) => Add("Blit");
        public void CopyTexture(RenderTargetIdentifier src, RenderTargetIdentifier dst) => Add("CopyTexture");
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex = 0, int shaderPass = -1, MaterialPropertyBlock properties = null) => Add("DrawMesh");
        public void DrawRenderer(Renderer renderer, Material material, int submeshIndex = 0, int shaderPass = -1) => Add("DrawRenderer");
        public void DrawProcedural(Matrix4x4 matrix, Material material, int shaderPass, MeshTopology topology, int vertexCount, int instanceCount = 1, MaterialPropertyBlock properties = null) => Add("DrawProcedural");
        public void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, int shaderPass, Matrix4x4[] matrices, int count = -1, MaterialPropertyBlock properties = null) => Add("DrawMeshInstanced");
        public void DrawMeshInstancedIndirect(Mesh mesh, int submeshIndex, Material material, int shaderPass, ComputeBuffer bufferWithArgs, int argsOffset = 0, MaterialPropertyBlock properties = null) => Add("DrawMeshInstancedIndirect");
        public void SetViewport(Rect pixelRect) => Add("SetViewport");
        public void SetViewProjectionMatrices(Matrix4x4 view, Matrix4x4 proj) => Add("SetViewProjectionMatrices");
        /// <summary>
        /// This sets the parameter on the compute shader immediately, whereas Unity defers it until
        /// the buffer runs. The buffer and data setters below likewise write to the ComputeBuffer
        /// at once.
        /// </summary>
        public void SetComputeFloatParam(ComputeShader computeShader, string name, float val) => computeShader.SetFloat(name, val);
        public void SetComputeFloatParam(ComputeShader computeShader, int nameID, float val) => computeShader.SetFloat(nameID, val);
        public void SetComputeIntParam(ComputeShader computeShader, string name, int val) => computeShader.SetInt(name, val);
        public void SetComputeIntParam(ComputeShader computeShader, int nameID, int val) => computeShader.SetInt(nameID, val);
        public void SetComputeVectorParam(ComputeShader computeShader, string name, Vector4 val) => computeShader.SetVector(name, val);
        public void SetComputeVectorParam(ComputeShader computeShader, int nameID, Vector4 val) => computeShader.SetVector(nameID, val);
        public void SetComputeMatrixParam(ComputeShader computeShader, string name, Matrix4x4 val) => computeShader.SetMatrix(name, val);
        public void SetComputeMatrixParam(ComputeShader computeShader, int nameID, Matrix4x4 val) => computeShader.SetMatrix(nameID, val);
        public void SetComputeBufferParam(ComputeShader computeShader, int kernelIndex, string name, ComputeBuffer buffer) => computeShader.SetBuffer(kernelIndex, name, buffer);
        public void SetComputeBufferParam(ComputeShader computeShader, int kernelIndex, int nameID, ComputeBuffer buffer) => computeShader.SetBuffer(kernelIndex, nameID, buffer);
        public void SetComputeTextureParam(ComputeShader computeShader, int kernelIndex, string name, RenderTargetIdentifier rt) => Add("SetComputeTextureParam " + name);
        public void SetComputeTextureParam(ComputeShader computeShader, int kernelIndex, int nameID, RenderTargetIdentifier rt) => Add("SetComputeTextureParam " + nameID);
        public void SetComputeBufferData(ComputeBuffer buffer, Array data) => buffer.SetData(data);
        public void SetBufferData(ComputeBuffer buffer, Array data) => buffer.SetData(data);
        /// <summary>
        /// Only the kernel index is recorded. No kernel ever runs, because executing a buffer does
        /// nothing in this stub.
        /// </summary>
        public void DispatchCompute(ComputeShader computeShader, int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ) => Add("DispatchCompute " + kernelIndex);

        public void RequestAsyncReadback(ComputeBuffer src, Action<AsyncGPUReadbackRequest> callback)
        {
            Add("RequestAsyncReadback");
            // The callback runs immediately, inside this call, with a request whose Data is null,
            // so it reports done and hasError. Unity calls back only after the GPU read completes.
            callback?.Invoke(new AsyncGPUReadbackRequest());
        }

        /// <summary>
        /// The flags are ignored here, whereas Unity keeps them and limits how the buffer may be
        /// executed.
        /// </summary>
        public void SetExecutionFlags(CommandBufferExecutionFlags flags) { }
        public void IssuePluginEvent(IntPtr callback, int eventID) => Add("IssuePluginEvent");
    }

    [Flags]
    public enum CommandBufferExecutionFlags { None = 0, AsyncCompute = 2 }

    /// <summary>A frame's rendering context; submitting draws nothing.</summary>
    public struct ScriptableRenderContext
    {
        /// <summary>
        /// This does nothing, so recorded commands never run. In Unity the buffer's commands are
        /// scheduled for the next Submit.
        /// </summary>
        public void ExecuteCommandBuffer(CommandBuffer commandBuffer) { }
        public void Submit() { }
        public void SetupCameraProperties(Camera camera, bool stereoSetup = false) { }
        public void DrawSkybox(Camera camera) { }
        public static void EmitWorldGeometryForSceneView(Camera cullingCamera) { }
    }

    public struct CullingResults
    {
    }

    public struct ScriptableCullingParameters
    {
        public int cullingMask { get; set; }
    }

    /// <summary>Second-order spherical harmonics of light: 3 channels of 9 coefficients, kept.</summary>
    public struct SphericalHarmonicsL2 : IEquatable<SphericalHarmonicsL2>
    {
        /// <summary>
        /// The coefficients live in an array. Once it is allocated, copies of this struct share it,
        /// and a write through one copy changes the others. Unity's struct holds its 27 floats by
        /// value, so copies there are independent. Clear gives only the copy it is called on a
        /// fresh array.
        /// </summary>
        private float[] _c;

        private float[] C => _c ?? (_c = new float[27]);

        public float this[int rgb, int coefficient]
        {
            get => C[rgb * 9 + coefficient];
            set => C[rgb * 9 + coefficient] = value;
        }

        public void Clear() => _c = new float[27];

        public void AddAmbientLight(Color color)
        {
            this[0, 0] += color.r * 3.5449077f;
            this[1, 0] += color.g * 3.5449077f;
            this[2, 0] += color.b * 3.5449077f;
        }

        /// <summary>
        /// The body is empty, so a directional light adds nothing here, unlike Unity, which adds
        /// its contribution to the coefficients.
        /// </summary>
        public void AddDirectionalLight(Vector3 direction, Color color, float intensity) { }

        /// <summary>
        /// Only the first coefficient of each channel is used and directions is never read, so
        /// every result gets the same colour with alpha 1. Unity evaluates all nine coefficients
        /// for each direction.
        /// </summary>
        public void Evaluate(Vector3[] directions, Color[] results)
        {
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = new Color(this[0, 0] * 0.2820948f, this[1, 0] * 0.2820948f, this[2, 0] * 0.2820948f, 1f);
            }
        }

        public bool Equals(SphericalHarmonicsL2 other)
        {
            for (int i = 0; i < 27; i++)
            {
                if (C[i] != other.C[i]) return false;
            }
            return true;
        }

        public override bool Equals(object obj) => obj is SphericalHarmonicsL2 o && Equals(o);
        public override int GetHashCode() => C[0].GetHashCode();
        public static bool operator ==(SphericalHarmonicsL2 a, SphericalHarmonicsL2 b) => a.Equals(b);
        public static bool operator !=(SphericalHarmonicsL2 a, SphericalHarmonicsL2 b) => !a.Equals(b);
    }

    /// <summary>A pipeline asset; CreatePipeline gives the pipeline the manager reports.</summary>
    public abstract class RenderPipelineAsset : ScriptableObject
    {
        public virtual Type pipelineType => null;
        public virtual Material defaultMaterial => null;
        public virtual Shader defaultShader => null;
        public virtual string renderPipelineShaderTag => string.Empty;
        protected virtual RenderPipeline CreatePipeline() => null;
        internal RenderPipeline Create() => CreatePipeline();
    }

    public abstract class RenderPipeline
    {
        public bool disposed { get; private set; }
        protected virtual void Render(ScriptableRenderContext context, Camera[] cameras) { }
        protected virtual void Render(ScriptableRenderContext context, List<Camera> cameras) { }
        protected virtual void Dispose(bool disposing) => disposed = true;
    }

    /// <summary>The active pipeline and its frame events (the stand-in raises none by itself).</summary>
    public static class RenderPipelineManager
    {
        private static RenderPipeline _current;
        private static RenderPipelineAsset _asset;

        public static RenderPipeline currentPipeline
        {
            get
            {
                var asset = GraphicsSettings.currentRenderPipeline;
                if (asset != _asset)
                {
                    _asset = asset;
                    _current = asset?.Create();
                }
                return _current;
            }
        }

        public static event Action<ScriptableRenderContext, Camera[]> beginFrameRendering;
        public static event Action<ScriptableRenderContext, Camera[]> endFrameRendering;
        public static event Action<ScriptableRenderContext, List<Camera>> beginContextRendering;
        public static event Action<ScriptableRenderContext, List<Camera>> endContextRendering;
        public static event Action<ScriptableRenderContext, Camera> beginCameraRendering;
        public static event Action<ScriptableRenderContext, Camera> endCameraRendering;
        public static event Action activeRenderPipelineTypeChanged;

        /// <summary>Raises the camera events for one camera, as a frame of the real pipeline would.</summary>
        public static void RenderCamera(Camera camera)
        {
            // Unity raises these events itself while rendering each frame, but here they fire only
            // when this is called. Each call covers one camera and passes a default context and
            // fresh list copies.
            var ctx = new ScriptableRenderContext();
            var cams = new[] { camera };
            beginFrameRendering?.Invoke(ctx, cams);
            beginContextRendering?.Invoke(ctx, new List<Camera>(cams));
            beginCameraRendering?.Invoke(ctx, camera);
            endCameraRendering?.Invoke(ctx, camera);
            endContextRendering?.Invoke(ctx, new List<Camera>(cams));
            endFrameRendering?.Invoke(ctx, cams);
        }

        internal static void RaiseTypeChanged() => activeRenderPipelineTypeChanged?.Invoke();
    }

    public enum TransparencySortMode { Default, Perspective, Orthographic, CustomAxis }

    /// <summary>Project graphics settings: kept as set.</summary>
    public static class GraphicsSettings
    {
        private static RenderPipelineAsset _default;
        public static RenderPipelineAsset defaultRenderPipeline
        {
            get => _default;
            set
            {
                _default = value;
                RenderPipelineManager.RaiseTypeChanged();
            }
        }

        public static RenderPipelineAsset renderPipelineAsset { get => defaultRenderPipeline; set => defaultRenderPipeline = value; }
        public static RenderPipelineAsset currentRenderPipeline => QualitySettings.renderPipeline != null ? QualitySettings.renderPipeline : _default;
        public static bool lightsUseLinearIntensity { get; set; } = true;
        public static bool lightsUseColorTemperature { get; set; } = true;
        public static bool useScriptableRenderPipelineBatching { get; set; } = true;
        public static uint defaultRenderingLayerMask { get; set; } = 1;
        public static TransparencySortMode transparencySortMode { get; set; }
        public static Vector3 transparencySortAxis { get; set; } = Vector3.forward;
    }

    /// <summary>A render target handle of the SRP core; wraps a RenderTexture.</summary>
    public class RTHandle
    {
        internal RTHandle(RenderTexture rt)
        {
            this.rt = rt;
            name = rt != null ? rt.name : string.Empty;
        }

        public RenderTexture rt { get; private set; }
        public string name { get; private set; }
        public Vector2 scaleFactor { get; set; } = Vector2.one;
        public bool useScaling { get; set; }
        public Vector2Int referenceSize => rt != null ? new Vector2Int(rt.width, rt.height) : default;
        public RenderTargetIdentifier nameID => rt;
        public static implicit operator RenderTexture(RTHandle handle) => handle?.rt;
        public static implicit operator Texture(RTHandle handle) => handle?.rt;
        public static implicit operator RenderTargetIdentifier(RTHandle handle) => handle != null ? (RenderTargetIdentifier)handle.rt : default;
        /// <summary>
        /// refSize is returned unchanged, ignoring scaleFactor and useScaling, whereas Unity's
        /// RTHandle scales the size when scaling is in use.
        /// </summary>
        public Vector2Int GetScaledSize(Vector2Int refSize) => refSize;
        public Vector2Int GetScaledSize() => referenceSize;
        public void Release()
        {
            rt?.Release();
            rt = null;
        }
    }

    /// <summary>The system that makes RTHandles.</summary>
    public static class RTHandles
    {
        public static int maxWidth => Screen.width;
        public static int maxHeight => Screen.height;

        /// <summary>
        /// Only size, slices, depth bits, format, filter, wrap, dimension, random write, mipmaps
        /// and name reach the texture. Anisotropy, MSAA, memoryless, dynamic scale and the other
        /// remaining arguments are ignored, unlike Unity.
        /// </summary>
        public static RTHandle Alloc(int width, int height, int slices = 1, DepthBits depthBufferBits = DepthBits.None, GraphicsFormat colorFormat = GraphicsFormat.R8G8B8A8_SRGB, FilterMode filterMode = FilterMode.Point, TextureWrapMode wrapMode = TextureWrapMode.Repeat, TextureDimension dimension = TextureDimension.Tex2D, bool enableRandomWrite = false, bool useMipMap = false, bool autoGenerateMips = true, bool isShadowMap = false, int anisoLevel = 1, float mipMapBias = 0f, MSAASamples msaaSamples = MSAASamples.None, bool bindTextureMS = false, bool useDynamicScale = false, RenderTextureMemoryless memoryless = RenderTextureMemoryless.None, string name = "")
        {
            var rt = new RenderTexture(new RenderTextureDescriptor(width, height, colorFormat, (int)depthBufferBits) { dimension = dimension, volumeDepth = slices, enableRandomWrite = enableRandomWrite, useMipMap = useMipMap })
            {
                name = name,
                filterMode = filterMode,
                wrapMode = wrapMode,
            };
            return new RTHandle(rt);
        }

        public static RTHandle Alloc(Vector2 scaleFactor, int slices = 1, DepthBits depthBufferBits = DepthBits.None, GraphicsFormat colorFormat = GraphicsFormat.R8G8B8A8_SRGB, FilterMode filterMode = FilterMode.Point, TextureWrapMode wrapMode = TextureWrapMode.Repeat, TextureDimension dimension = TextureDimension.Tex2D, bool enableRandomWrite = false, bool useMipMap = false, bool autoGenerateMips = true, bool isShadowMap = false, int anisoLevel = 1, float mipMapBias = 0f, MSAASamples msaaSamples = MSAASamples.None, bool bindTextureMS = false, bool useDynamicScale = false, RenderTextureMemoryless memoryless = RenderTextureMemoryless.None, string name = "")
        {
            // The size is taken from Screen once, at allocation, and the texture never follows
            // later screen or reference-size changes as Unity's scaled handles do.
            var h = Alloc((int)(Screen.width * scaleFactor.x), (int)(Screen.height * scaleFactor.y), slices, depthBufferBits, colorFormat, filterMode, wrapMode, dimension, enableRandomWrite, useMipMap, autoGenerateMips, isShadowMap, anisoLevel, mipMapBias, msaaSamples, bindTextureMS, useDynamicScale, memoryless, name);
            h.scaleFactor = scaleFactor;
            h.useScaling = true;
            return h;
        }

        public static RTHandle Alloc(RenderTexture tex) => new RTHandle(tex);
        public static RTHandle Alloc(Texture tex) => new RTHandle(tex as RenderTexture);
        /// <summary>
        /// The identifier is dropped. The handle wraps no texture, so rt is null and nameID names
        /// no real target, unlike Unity, which keeps the wrapped identifier.
        /// </summary>
        public static RTHandle Alloc(RenderTargetIdentifier tex) => new RTHandle(null);
        public static void Release(RTHandle rth) => rth?.Release();
    }

    public enum DepthBits { None = 0, Depth8 = 8, Depth16 = 16, Depth24 = 24, Depth32 = 32 }
    public enum MSAASamples { None = 1, MSAA2x = 2, MSAA4x = 4, MSAA8x = 8 }

    /// <summary>Helpers of the SRP core that the code calls.</summary>
    public static class CoreUtils
    {
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }

        public static Material CreateEngineMaterial(string shaderPath) => new Material(Shader.Find(shaderPath));
        public static Material CreateEngineMaterial(Shader shader) => new Material(shader);
        public static void SetKeyword(CommandBuffer cmd, string keyword, bool state)
        {
            if (state) cmd.EnableShaderKeyword(keyword); else cmd.DisableShaderKeyword(keyword);
        }
        public static void SetKeyword(Material material, string keyword, bool state) => material.SetKeyword(keyword, state);
        /// <summary>
        /// This only sets the target. Clear flags, colour, mip level, face and slice are ignored,
        /// so nothing is cleared as it would be in Unity.
        /// </summary>
        public static void SetRenderTarget(CommandBuffer cmd, RTHandle buffer, ClearFlag clearFlag = ClearFlag.None, int miplevel = 0, CubemapFace cubemapFace = CubemapFace.Unknown, int depthSlice = -1) => cmd.SetRenderTarget(buffer);
        public static void SetRenderTarget(CommandBuffer cmd, RTHandle buffer, ClearFlag clearFlag, Color clearColor, int miplevel = 0, CubemapFace cubemapFace = CubemapFace.Unknown, int depthSlice = -1) => cmd.SetRenderTarget(buffer);
        public static void DrawFullScreen(CommandBuffer commandBuffer, Material material, MaterialPropertyBlock properties = null, int shaderPassId = 0) => commandBuffer.DrawProcedural(Matrix4x4.identity, material, shaderPassId, MeshTopology.Triangles, 3, 1, properties);
        /// <summary>
        /// colorBuffer is ignored, whereas Unity binds it as the render target before drawing.
        /// </summary>
        public static void DrawFullScreen(CommandBuffer commandBuffer, Material material, RenderTargetIdentifier colorBuffer, MaterialPropertyBlock properties = null, int shaderPassId = 0) => DrawFullScreen(commandBuffer, material, properties, shaderPassId);
        public static bool ArePostProcessesEnabled(Camera camera) => true;
        public static void SafeRelease(ComputeBuffer buffer) => buffer?.Release();
    }

    /// <summary>The in-game debug window of the SRP core; plain.</summary>
    public sealed class DebugManager
    {
        public static DebugManager instance { get; } = new DebugManager();
        public bool enableRuntimeUI { get; set; }
        /// <summary>
        /// Setting this never raises onDisplayRuntimeUIChanged, so that event does not fire in this
        /// stub, unlike Unity.
        /// </summary>
        public bool displayRuntimeUI { get; set; }
        public bool displayEditorUI => false;
        public bool isAnyDebugUIActive => displayRuntimeUI;
        public event Action<bool> onDisplayRuntimeUIChanged;
        public void ToggleEditorUI(bool open) { }
        public void RefreshEditor() { }
        public void Reset() { }
    }

    public sealed class RenderingLayerMaskAttribute : PropertyAttribute
    {
    }
}
