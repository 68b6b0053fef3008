// Stand-in for Unity's High Definition Render Pipeline (UnityEngine.Rendering.HighDefinition): additional camera and light data, probes, custom passes and post effects that keep their settings; nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    /// <summary>Dynamic resolution: the scaler set is kept and asked when the code asks.</summary>
    public class DynamicResolutionHandler
    {
        public enum UpsamplerScheduleType { BeforePost, AfterDepthOfField, AfterPost }

        private static Func<float> _scaler;
        private static DynamicResScalePolicyType _policy;

        public static DynamicResolutionHandler instance { get; } = new DynamicResolutionHandler();

        public static void SetDynamicResScaler(Func<float> scaler, DynamicResScalePolicyType scalerType = DynamicResScalePolicyType.ReturnsMinMaxLerpFactor)
        {
            _scaler = scaler;
            _policy = scalerType;
        }

        public static void ClearSelectedCamera() { }
        /// <summary>
        /// Unlike HDRP, a lerp-factor scaler's return value is passed through as the scale instead
        /// of being used to lerp between the minimum and maximum screen percentage, and neither
        /// policy is clamped. For example, a percentage scaler returning 75 gives 0.75, while a
        /// lerp-factor scaler returning 0.3 gives 0.3. With no scaler set, the scale is always 1.
        /// </summary>
        public float GetCurrentScale() => _scaler == null ? 1f : (_policy == DynamicResScalePolicyType.ReturnsPercentage ? _scaler() / 100f : _scaler());
        /// <summary>
        /// Only tells whether a scaler was set. The pipeline's dynamic resolution settings and the
        /// camera's allowDynamicResolution flag are never consulted, unlike in HDRP.
        /// </summary>
        public bool DynamicResolutionEnabled() => _scaler != null;
    }

    public enum DynamicResScalePolicyType { ReturnsPercentage, ReturnsMinMaxLerpFactor }
    public enum DynamicResUpscaleFilter { CatmullRom, ContrastAdaptiveSharpen, EdgeAdaptiveScalingUpres, TAAU }

    /// <summary>Lens flare data of the SRP core; kept as data.</summary>
    public class LensFlareDataSRP : ScriptableObject
    {
        public LensFlareDataElementSRP[] elements = new LensFlareDataElementSRP[0];

        /// <summary>Overall strength the game reads with the tint; kept as set.</summary>
        public float brightness = 1f;

        /// <summary>Tint the game reads for the whole flare; kept as set.</summary>
        public Color tintColor = Color.white;
    }

    [Serializable]
    public class LensFlareDataElementSRP
    {
        public bool visible = true;
        public float localIntensity = 1f;
        public Color tint = Color.white;
        public float uniformScale = 1f;
        public Texture lensFlareTexture;
    }

    public class LensFlareComponentSRP : MonoBehaviour
    {
        public LensFlareDataSRP lensFlareData;
        public float intensity = 1f;
        public float scale = 1f;
        public bool attenuationByLightShape = true;
    }
}

namespace UnityEngine.Rendering.HighDefinition
{
    [Flags]
    public enum LightLayerEnum { Nothing = 0, LightLayerDefault = 1, LightLayer1 = 2, LightLayer2 = 4, LightLayer3 = 8, LightLayer4 = 16, LightLayer5 = 32, LightLayer6 = 64, LightLayer7 = 128, Everything = 255 }

    [Flags]
    public enum RenderingLayerMask { Nothing = 0, RenderingLayer1 = 1, LightLayerDefault = 1, RenderingLayer2 = 2, RenderingLayer3 = 4, RenderingLayer4 = 8, RenderingLayer5 = 16, RenderingLayer6 = 32, RenderingLayer7 = 64, RenderingLayer8 = 128, Everything = -1 }

    public enum CustomPostProcessInjectionPoint { AfterOpaqueAndSky = 0, BeforeTAA = 3, BeforePostProcess = 1, AfterPostProcessBlurs = 4, AfterPostProcess = 2 }
    public enum CustomPassInjectionPoint { BeforeRendering = 0, AfterOpaqueDepthAndNormal = 5, AfterOpaqueColor = 7, BeforePreRefraction = 4, BeforeTransparent = 1, BeforePostProcess = 2, AfterPostProcess = 3 }
    public enum HDShadowFilteringQuality { Low, Medium, High }
    public enum ShadowUpdateMode { EveryFrame = 0, OnEnable, OnDemand }
    public enum HDLightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightUnit { Lumen, Candela, Lux, Nits, Ev100 }

    /// <summary>Marks a volume component as an HDRP post effect.</summary>
    public interface IPostProcessComponent
    {
        bool IsActive();
    }

    /// <summary>A camera as HDRP sees it in a frame.</summary>
    public class HDCamera
    {
        public HDCamera(Camera camera)
        {
            this.camera = camera;
        }

        public Camera camera { get; }
        /// <summary>
        /// The width and height are the camera's full pixel size, or the screen's when there is no
        /// camera, and GetCurrentScale never shrinks them. In HDRP these sizes are the scaled
        /// render size when dynamic resolution is on.
        /// </summary>
        public int actualWidth => camera != null ? camera.pixelWidth : Screen.width;
        public int actualHeight => camera != null ? camera.pixelHeight : Screen.height;
        public Vector4 screenSize => new Vector4(actualWidth, actualHeight, 1f / Math.Max(1, actualWidth), 1f / Math.Max(1, actualHeight));
        public float time => Time.time;
        public VolumeStack volumeStack { get; } = new VolumeStack();
        public FrameSettings frameSettings { get; set; }
        /// <summary>
        /// Every call builds a fresh HDCamera, and xrMultipassId is ignored. HDRP instead keeps one
        /// HDCamera per camera and hands back the cached one, so here nothing set on the returned
        /// object, frameSettings included, survives to the next call.
        /// </summary>
        public static HDCamera GetOrCreate(Camera camera, int xrMultipassId = 0) => new HDCamera(camera);
    }

    /// <summary>HDRP utility calls the code makes.</summary>
    public static class HDUtils
    {
        public static void DrawFullScreen(CommandBuffer commandBuffer, Material material, RTHandle colorBuffer, MaterialPropertyBlock properties = null, int shaderPassId = 0)
            => CoreUtils.DrawFullScreen(commandBuffer, material, colorBuffer, properties, shaderPassId);

        public static void DrawFullScreen(CommandBuffer commandBuffer, Material material, RenderTargetIdentifier colorBuffer, MaterialPropertyBlock properties = null, int shaderPassId = 0)
            => CoreUtils.DrawFullScreen(commandBuffer, material, colorBuffer, properties, shaderPassId);

        public static void DrawFullScreen(CommandBuffer commandBuffer, Material material, MaterialPropertyBlock properties = null, int shaderPassId = 0)
            => CoreUtils.DrawFullScreen(commandBuffer, material, properties, shaderPassId);

        public static RenderPipelineAsset hdrpSettings => GraphicsSettings.currentRenderPipeline;
    }

    /// <summary>A post effect written by the game: HDRP calls Setup once, Render each frame, Cleanup at the end.</summary>
    public abstract class CustomPostProcessVolumeComponent : VolumeComponent
    {
        private bool _setup;
        public virtual CustomPostProcessInjectionPoint injectionPoint => CustomPostProcessInjectionPoint.AfterPostProcess;
        public virtual bool visibleInSceneView => true;
        public virtual void Setup() { }
        public abstract void Render(CommandBuffer cmd, HDCamera camera, RTHandle source, RTHandle destination);
        public virtual void Cleanup() { }

        /// <summary>What HDRP does for one frame: Setup on first use, then Render.</summary>
        public void RenderFrame(CommandBuffer cmd, HDCamera camera, RTHandle source, RTHandle destination)
        {
            if (!_setup)
            {
                Setup();
                _setup = true;
            }
            Render(cmd, camera, source, destination);
        }

        protected override void OnDisable()
        {
            if (_setup)
            {
                Cleanup();
                _setup = false;
            }
        }
    }

    /// <summary>What a custom pass gets in Execute.</summary>
    public struct CustomPassContext
    {
        public ScriptableRenderContext renderContext;
        public CommandBuffer cmd;
        public HDCamera hdCamera;
        public CullingResults cullingResults;
        public CullingResults cameraCullingResults;
        public RTHandle cameraColorBuffer;
        public RTHandle cameraDepthBuffer;
        public RTHandle cameraNormalBuffer;
        public RTHandle customColorBuffer;
        public RTHandle customDepthBuffer;
        public MaterialPropertyBlock propertyBlock;
    }

    public enum CustomPassTargetBuffer { Camera = 0, Custom = 1, None = 2 }
    public enum CustomPassClearFlags { None, Color, Depth, Stencil, All }

    /// <summary>A pass of a CustomPassVolume.</summary>
    [Serializable]
    public abstract class CustomPass
    {
        private bool _setup;
        public string name = "Custom Pass";
        public bool enabled = true;
        public CustomPassTargetBuffer targetColorBuffer;
        public CustomPassTargetBuffer targetDepthBuffer;
        public CustomPassClearFlags clearFlags;
        public CustomPassInjectionPoint injectionPoint { get; internal set; }
        protected virtual void Setup(ScriptableRenderContext renderContext, CommandBuffer cmd) { }
        protected virtual void Execute(CustomPassContext ctx) { }
        protected virtual void Cleanup() { }
        protected virtual void AggregateCullingParameters(ref ScriptableCullingParameters cullingParameters, HDCamera hdCamera) { }

        internal void RunFrame(CustomPassContext ctx)
        {
            if (!enabled) return;
            if (!_setup)
            {
                Setup(ctx.renderContext, ctx.cmd);
                _setup = true;
            }
            Execute(ctx);
        }

        internal void Release()
        {
            if (_setup)
            {
                Cleanup();
                _setup = false;
            }
        }
    }

    /// <summary>A full-screen pass with a material.</summary>
    [Serializable]
    public class FullScreenCustomPass : CustomPass
    {
        public Material fullscreenPassMaterial;
        public int materialPassIndex;
        public string materialPassName = "Custom Pass 0";
        public bool fetchColorBuffer;

        protected override void Execute(CustomPassContext ctx)
        {
            if (fullscreenPassMaterial != null && ctx.cmd != null)
            {
                // Only the material and pass index reach the draw. fetchColorBuffer,
                // materialPassName, targetColorBuffer, targetDepthBuffer and clearFlags are kept
                // but never read, so nothing is copied, bound or cleared as HDRP would do.
                CoreUtils.DrawFullScreen(ctx.cmd, fullscreenPassMaterial, ctx.propertyBlock, materialPassIndex);
            }
        }
    }

    /// <summary>A volume holding custom passes; ExecuteFrame runs them as one frame of HDRP would.</summary>
    public class CustomPassVolume : MonoBehaviour
    {
        public bool isGlobal = true;
        public float fadeRadius;
        public float priority;
        public CustomPassInjectionPoint injectionPoint;
        public Camera targetCamera;
        public bool useTargetCamera;
        public List<CustomPass> customPasses = new List<CustomPass>();

        public T AddPassOfType<T>() where T : CustomPass, new()
        {
            var p = new T { injectionPoint = injectionPoint };
            customPasses.Add(p);
            return p;
        }

        public void ExecuteFrame(CustomPassContext ctx)
        {
            foreach (var p in customPasses) p?.RunFrame(ctx);
        }

        private void OnDisable()
        {
            foreach (var p in customPasses) p?.Release();
        }
    }

    public enum FrameSettingsField
    {
        None = -1, LitShaderMode = 0, DepthPrepassWithDeferredRendering = 1, OpaqueObjects = 2, TransparentObjects = 3, Decals = 12, DecalLayers = 96,
        MotionVectors = 10, Refraction = 13, Distortion = 14, Postprocess = 15, ExposureControl = 83, Shadow = 20, ContactShadows = 21, Shadowmask = 22,
        SSR = 23, SSAO = 24, Volumetrics = 28, LightLayers = 30, LightProbeSystem = 82, DynamicResolution = 84, DynamicResolutionTypeMask = 157, CustomPass = 6, CustomPostProcess = 39, ReflectionProbe = 31, PlanarProbe = 32,
    }

    /// <summary>128 flags by index.</summary>
    public struct BitArray128
    {
        private ulong _lo;
        private ulong _hi;

        public bool this[uint index]
        {
            get => index < 64 ? (_lo & (1UL << (int)index)) != 0 : (_hi & (1UL << (int)(index - 64))) != 0;
            set
            {
                if (index < 64) _lo = value ? _lo | (1UL << (int)index) : _lo & ~(1UL << (int)index);
                else _hi = value ? _hi | (1UL << (int)(index - 64)) : _hi & ~(1UL << (int)(index - 64));
            }
        }

        public bool allFalse => _lo == 0 && _hi == 0;
    }

    /// <summary>The frame settings of a camera: which features are on.</summary>
    public struct FrameSettings
    {
        public BitArray128 bitDatas;
        public float lodBias;
        public int maximumLODLevel;
        public bool IsEnabled(FrameSettingsField field) => bitDatas[(uint)field];
        public void SetEnabled(FrameSettingsField field, bool value) => bitDatas[(uint)field] = value;
        public DynamicResolutionHandler.UpsamplerScheduleType dynamicResolutionUpsamplerSchedule;

        public void SetDynamicResMask(DynamicResolutionHandler.UpsamplerScheduleType schedule, bool value)
        {
            if (value) dynamicResolutionUpsamplerSchedule = schedule;
        }
    }

    public struct FrameSettingsOverrideMask
    {
        public BitArray128 mask;
    }

    public enum FrameSettingsRenderType { Camera, CustomOrBakedReflection, RealtimeReflection }

    /// <summary>HDRP's data beside a Camera: settings kept.</summary>
    public class HDAdditionalCameraData : MonoBehaviour
    {
        public enum ClearColorMode { Sky, Color, None }
        public enum AntialiasingMode { None, FastApproximateAntialiasing, TemporalAntialiasing, SubpixelMorphologicalAntiAliasing }
        public enum SMAAQualityLevel { Low, Medium, High }
        public enum TAAQualityLevel { Low, Medium, High }
        public enum FlipYMode { Automatic, ForceFlipY }

        public ClearColorMode clearColorMode = ClearColorMode.Sky;
        public Color backgroundColorHDR = new Color(0.025f, 0.07f, 0.19f, 0f);
        public bool clearDepth = true;
        public LayerMask volumeLayerMask = -1;
        public Transform volumeAnchorOverride;
        public AntialiasingMode antialiasing;
        public SMAAQualityLevel SMAAQuality = SMAAQualityLevel.High;
        public TAAQualityLevel TAAQuality = TAAQualityLevel.Medium;
        public bool dithering;
        public bool stopNaNs;
        public bool allowDynamicResolution;
        public bool allowDeepLearningSuperSampling;
        public uint deepLearningSuperSamplingQuality;
        public bool deepLearningSuperSamplingUseCustomQualitySettings;
        public bool deepLearningSuperSamplingUseOptimalSettings = true;
        public float deepLearningSuperSamplingSharpening;
        public bool allowFidelityFX2SuperResolution;
        public uint fidelityFX2SuperResolutionQuality;
        public bool fidelityFX2SuperResolutionUseCustomQualitySettings;
        public bool customRenderingSettings;
        public bool invertFaceCulling;
        public bool hasPersistentHistory;
        public float exposureTarget;
        public RenderingLayerMask renderingLayerMask;
        public FlipYMode flipYMode;
        public bool fullscreenPassthrough;
        public FrameSettings renderingPathCustomFrameSettings;
        public FrameSettingsOverrideMask renderingPathCustomFrameSettingsOverrideMask;
        public float probeLayerMask;

        public event Action<ScriptableRenderContext, HDCamera> customRender;
        public bool hasCustomRender => customRender != null;
        /// <summary>
        /// The body is empty and no access is granted or checked.
        /// </summary>
        public void RequestAccess() { }
    }

    /// <summary>HDRP's data beside a Light: intensity, shadows and the rest kept; setters mirror to the Light where it has the field.</summary>
    public class HDAdditionalLightData : MonoBehaviour
    {
        private float _intensity = 600f;
        private float _range = 10f;
        private float _colorTemperature = 6500f;

        private Light Light => GetComponent<Light>();

        public float intensity
        {
            get => _intensity;
            set
            {
                _intensity = value;
                var l = Light;
                if (l != null) l.intensity = value;
            }
        }

        public void SetIntensity(float intensity) => this.intensity = intensity;
        /// <summary>
        /// The unit is ignored, and lightUnit keeps its old value. HDRP records the given unit
        /// before storing the intensity.
        /// </summary>
        public void SetIntensity(float intensity, LightUnit unit) => this.intensity = intensity;
        public LightUnit lightUnit { get; set; } = LightUnit.Lumen;

        public float range
        {
            get => _range;
            set
            {
                _range = value;
                var l = Light;
                if (l != null) l.range = value;
            }
        }

        public void SetRange(float range) => this.range = range;

        public float colorTemperature
        {
            get => _colorTemperature;
            set
            {
                _colorTemperature = value;
                var l = Light;
                if (l != null) l.colorTemperature = value;
            }
        }

        public Color color
        {
            get => Light != null ? Light.color : Color.white;
            set
            {
                var l = Light;
                if (l != null) l.color = value;
            }
        }

        public void SetColor(Color color, float colorTemperature = -1f)
        {
            this.color = color;
            if (colorTemperature >= 0f) this.colorTemperature = colorTemperature;
        }

        public HDLightType type { get; set; } = HDLightType.Point;
        public float volumetricDimmer { get; set; } = 1f;
        public float volumetricShadowDimmer { get; set; } = 1f;
        public float lightDimmer { get; set; } = 1f;
        public float fadeDistance { get; set; } = 10000f;
        public bool affectDiffuse { get; set; } = true;
        public bool affectSpecular { get; set; } = true;
        public bool affectsVolumetric { get; set; } = true;
        public bool useVolumetric { get => affectsVolumetric; set => affectsVolumetric = value; }
        public float shadowDimmer { get; set; } = 1f;
        public float shadowFadeDistance { get; set; } = 10000f;
        public float shadowSoftness { get; set; } = 0.5f;
        public bool enableAreaShadow { get; set; }
        public float minFilterSize { get; set; } = 0.1f;
        public int filterSampleCount { get; set; } = 16;
        public int blockerSampleCount { get; set; } = 24;
        public float angularDiameter { get; set; } = 0.5f;
        public float shapeRadius { get; set; }
        public float shapeWidth { get; set; } = 0.5f;
        public float shapeHeight { get; set; } = 0.5f;
        public float innerSpotPercent { get; set; }
        public float luxAtDistance { get; set; } = 1f;
        public bool interactsWithSky { get; set; } = true;
        public bool contactShadows { get; set; }
        public ShadowUpdateMode shadowUpdateMode { get; set; }
        public LightLayerEnum lightlayersMask { get; set; } = LightLayerEnum.LightLayerDefault;
        public RenderingLayerMask lightlayersMaskRendering { get; set; }
        public LightLayerEnum shadowLayerMask { get; set; } = LightLayerEnum.LightLayerDefault;
        public bool linkShadowLayers { get; set; } = true;
        public int shadowResolutionLevel { get; private set; }
        public int customResolution { get; private set; } = 512;
        public int shadowRequestCount { get; private set; }
        public void SetShadowResolution(int resolution) => customResolution = resolution;
        public void SetShadowResolutionLevel(int level) => shadowResolutionLevel = level;
        /// <summary>
        /// The body is empty, so the flag is never stored. HDRP records whether the light uses a
        /// custom shadow resolution.
        /// </summary>
        public void SetShadowResolutionOverride(bool useOverride) { }
        /// <summary>
        /// This only adds one to shadowRequestCount, which lets code check that a request was made.
        /// No shadow map is rendered, whatever shadowUpdateMode holds, and the sub-shadow index
        /// below is ignored in the same way.
        /// </summary>
        public void RequestShadowMapRendering() => shadowRequestCount++;
        public void RequestSubShadowMapRendering(int shadowIndex) => shadowRequestCount++;
        public void EnableShadows(bool enabled)
        {
            var l = Light;
            if (l != null) l.shadows = enabled ? LightShadows.Soft : LightShadows.None;
        }
        public void SetLightLayer(LightLayerEnum lightLayerMask, LightLayerEnum shadowLayerMask)
        {
            lightlayersMask = lightLayerMask;
            this.shadowLayerMask = shadowLayerMask;
        }
        public void SetSpotAngle(float angle, float innerSpotPercent = 0f)
        {
            var l = Light;
            if (l != null) l.spotAngle = angle;
            this.innerSpotPercent = innerSpotPercent;
        }
        public void SetAreaLightSize(Vector2 size)
        {
            shapeWidth = size.x;
            shapeHeight = size.y;
        }
    }

    public class HDAdditionalMeshRendererSettings : MonoBehaviour
    {
        public uint renderingLayerMask = 1;
        public bool rendererPriorityOverride;
    }

    public class HDAdditionalReflectionData : HDProbe
    {
    }

    public enum ProbeSettingsMode { Baked, Realtime, Custom }

    /// <summary>An HDRP reflection probe: texture and mode kept; rendering requests are counted, nothing is rendered.</summary>
    public class HDProbe : MonoBehaviour
    {
        public Texture customTexture { get; set; }

        /// <summary>The baked cube map (the game reads it as a Cubemap).</summary>
        public Cubemap bakedTexture { get; set; }
        public RenderTexture realtimeTexture { get; set; }
        public Texture texture => mode == ProbeSettingsMode.Custom ? customTexture : (mode == ProbeSettingsMode.Baked ? bakedTexture : realtimeTexture);
        public ProbeSettingsMode mode { get; set; }
        public float multiplier { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public LightLayerEnum lightLayers { get; set; } = LightLayerEnum.LightLayerDefault;
        public int renderRequests { get; private set; }
        public void RequestRenderNextUpdate() => renderRequests++;
        public Texture SetTexture(ProbeSettingsMode targetMode, Texture texture)
        {
            switch (targetMode)
            {
                case ProbeSettingsMode.Custom: customTexture = texture; break;
                // Here bakedTexture is typed Cubemap, unlike HDRP's plain Texture. So a texture
                // that is not a Cubemap is stored as null, while the method still returns the
                // argument it was given. The same holds for a realtime texture that is not a
                // RenderTexture.
                case ProbeSettingsMode.Baked: bakedTexture = texture as Cubemap; break;
                default: realtimeTexture = texture as RenderTexture; break;
            }
            return texture;
        }
    }

    public class PlanarReflectionProbe : HDProbe
    {
    }

    /// <summary>Parameters of a local volumetric fog.</summary>
    [Serializable]
    public struct LocalVolumetricFogArtistParameters
    {
        public Color albedo;
        public float meanFreePath;
        public Vector3 size;
        public Texture volumeMask;
        public Vector3 textureScrollingSpeed;
        public Vector3 textureTiling;
        public float distanceFadeStart;
        public float distanceFadeEnd;
        public bool invertFade;
    }

    public class LocalVolumetricFog : MonoBehaviour
    {
        public LocalVolumetricFogArtistParameters parameters = new LocalVolumetricFogArtistParameters { albedo = Color.white, meanFreePath = 1f, size = Vector3.one, textureTiling = Vector3.one, distanceFadeEnd = 10000f };
    }

    /// <summary>A decal projector: material and UV settings kept.</summary>
    public class DecalProjector : MonoBehaviour
    {
        public Material material { get; set; }
        public Vector2 uvScale { get; set; } = Vector2.one;
        public Vector2 uvBias { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 pivot { get; set; }
        public float fadeFactor { get; set; } = 1f;
        public float drawDistance { get; set; } = 1000f;
        public float fadeScale { get; set; } = 0.9f;
        public uint decalLayerMask { get; set; } = 1;
    }

    public class HDRenderPipeline : RenderPipeline
    {
        public HDRenderPipelineAsset asset { get; internal set; }
        /// <summary>
        /// With no asset, each read returns a new default settings object, so changes made to it
        /// are lost.
        /// </summary>
        public RenderPipelineSettings currentPlatformRenderPipelineSettings => asset != null ? asset.currentPlatformRenderPipelineSettings : new RenderPipelineSettings();
    }

    /// <summary>The HDRP asset: its settings kept.</summary>
    public class HDRenderPipelineAsset : RenderPipelineAsset
    {
        public RenderPipelineSettings currentPlatformRenderPipelineSettings { get; set; } = new RenderPipelineSettings();
        /// <summary>
        /// The pipeline only records its asset. Nothing is culled or drawn by it.
        /// </summary>
        protected override RenderPipeline CreatePipeline() => new HDRenderPipeline { asset = this };
    }

    [Serializable]
    public struct GlobalDynamicResolutionSettings
    {
        public bool enabled;
        public bool enableDLSS;
        public bool enableFSR2;
        public float maxPercentage;
        public float minPercentage;
        public DynamicResScalePolicyType dynResType;
        public DynamicResUpscaleFilter upsampleFilter;
        public bool forceResolution;
        public float forcedPercentage;
    }

    /// <summary>The pipeline settings of an HDRP asset.</summary>
    [Serializable]
    public class RenderPipelineSettings
    {
        public GlobalDynamicResolutionSettings dynamicResolutionSettings = new GlobalDynamicResolutionSettings { maxPercentage = 100f, minPercentage = 100f };
        public bool supportVolumetrics = true;
        public bool supportSSAO = true;
        public bool supportSSR = true;
        public bool supportMotionVectors = true;
        public bool supportDecals = true;
        public bool supportLightLayers = true;
    }


    /// <summary>A quality level parameter (Low, Medium, High or a custom value).</summary>
    [Serializable]
    public sealed class ScalableSettingLevelParameter : VolumeParameter<int>
    {
        public enum Level { Low, Medium, High }
        public const int LevelCount = 3;
        public ScalableSettingLevelParameter(int level, bool useOverride, bool overrideState = false) : base(useOverride ? LevelCount : level, overrideState) { }
    }

    public enum TonemappingMode { None, Neutral, ACES, Custom, External }
    public enum DepthOfFieldMode { Off, UsePhysicalCamera, Manual }
    public enum FocusDistanceMode { Volume, Camera }
    public enum ExposureMode { Fixed = 0, Automatic = 1, AutomaticHistogram = 4, CurveMapping = 2, UsePhysicalCamera = 3 }
    public enum BloomResolution { Quarter = 4, Half = 2 }
    public enum FilmGrainLookup { Thin1, Thin2, Medium1, Medium2, Medium3, Medium4, Medium5, Medium6, Large01, Large02, Custom }
    public enum VignetteMode { Procedural, Masked }
    public enum FogColorMode { ConstantColor, SkyColor }

    [Serializable] public sealed class TonemappingModeParameter : VolumeParameter<TonemappingMode> { public TonemappingModeParameter(TonemappingMode value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public sealed class DepthOfFieldModeParameter : VolumeParameter<DepthOfFieldMode> { public DepthOfFieldModeParameter(DepthOfFieldMode value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public sealed class ExposureModeParameter : VolumeParameter<ExposureMode> { public ExposureModeParameter(ExposureMode value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public sealed class FilmGrainLookupParameter : VolumeParameter<FilmGrainLookup> { public FilmGrainLookupParameter(FilmGrainLookup value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public sealed class VignetteModeParameter : VolumeParameter<VignetteMode> { public VignetteModeParameter(VignetteMode value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public sealed class FogColorParameter : VolumeParameter<FogColorMode> { public FogColorParameter(FogColorMode value, bool overrideState = false) : base(value, overrideState) { } }

    [VolumeComponentMenu("Post-processing/Bloom")]
    public sealed class Bloom : VolumeComponent, IPostProcessComponent
    {
        public MinFloatParameter threshold = new MinFloatParameter(0f, 0f);
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
        public ClampedFloatParameter scatter = new ClampedFloatParameter(0.7f, 0f, 1f);
        public ColorParameter tint = new ColorParameter(Color.white, false, false, true);
        public Texture2DParameter dirtTexture = new Texture2DParameter(null);
        public MinFloatParameter dirtIntensity = new MinFloatParameter(0f, 0f);
        public BoolParameter anamorphic = new BoolParameter(true);
        public bool IsActive() => intensity.value > 0f;
    }

    [VolumeComponentMenu("Post-processing/Color Adjustments")]
    public sealed class ColorAdjustments : VolumeComponent, IPostProcessComponent
    {
        public FloatParameter postExposure = new FloatParameter(0f);
        public ClampedFloatParameter contrast = new ClampedFloatParameter(0f, -100f, 100f);
        public ColorParameter colorFilter = new ColorParameter(Color.white, true, false, true);
        public ClampedFloatParameter hueShift = new ClampedFloatParameter(0f, -180f, 180f);
        public ClampedFloatParameter saturation = new ClampedFloatParameter(0f, -100f, 100f);
        public bool IsActive() => postExposure.value != 0f || contrast.value != 0f || colorFilter.value != Color.white || hueShift.value != 0f || saturation.value != 0f;
    }

    [VolumeComponentMenu("Post-processing/Chromatic Aberration")]
    public sealed class ChromaticAberration : VolumeComponent, IPostProcessComponent
    {
        public Texture2DParameter spectralLut = new Texture2DParameter(null);
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
        public ClampedIntParameter maxSamples = new ClampedIntParameter(6, 3, 24);
        public bool IsActive() => intensity.value > 0f;
    }

    [VolumeComponentMenu("Post-processing/Depth Of Field")]
    public sealed class DepthOfField : VolumeComponent, IPostProcessComponent
    {
        public DepthOfFieldModeParameter focusMode = new DepthOfFieldModeParameter(DepthOfFieldMode.Off);
        public MinFloatParameter focusDistance = new MinFloatParameter(10f, 0.1f);
        public MinFloatParameter nearFocusStart = new MinFloatParameter(0f, 0f);
        public MinFloatParameter nearFocusEnd = new MinFloatParameter(4f, 0f);
        public MinFloatParameter farFocusStart = new MinFloatParameter(10f, 0f);
        public MinFloatParameter farFocusEnd = new MinFloatParameter(20f, 0f);
        public ClampedIntParameter nearSampleCount = new ClampedIntParameter(5, 3, 8);
        public ClampedFloatParameter nearMaxBlur = new ClampedFloatParameter(4f, 0f, 8f);
        public ClampedIntParameter farSampleCount = new ClampedIntParameter(7, 3, 16);
        public ClampedFloatParameter farMaxBlur = new ClampedFloatParameter(8f, 0f, 16f);
        public MinFloatParameter gaussianStart = new MinFloatParameter(10f, 0f);
        public MinFloatParameter gaussianEnd = new MinFloatParameter(30f, 0f);
        public ClampedFloatParameter gaussianMaxRadius = new ClampedFloatParameter(1f, 0.5f, 1.5f);
        public BoolParameter highQualitySampling = new BoolParameter(false);
        public bool IsActive() => focusMode.value != DepthOfFieldMode.Off;
    }

    [VolumeComponentMenu("Post-processing/Film Grain")]
    public sealed class FilmGrain : VolumeComponent, IPostProcessComponent
    {
        public FilmGrainLookupParameter type = new FilmGrainLookupParameter(FilmGrainLookup.Thin1);
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
        public ClampedFloatParameter response = new ClampedFloatParameter(0.8f, 0f, 1f);
        public Texture2DParameter texture = new Texture2DParameter(null);
        public bool IsActive() => intensity.value > 0f;
    }

    [VolumeComponentMenu("Post-processing/Vignette")]
    public sealed class Vignette : VolumeComponent, IPostProcessComponent
    {
        public VignetteModeParameter mode = new VignetteModeParameter(VignetteMode.Procedural);
        public ColorParameter color = new ColorParameter(Color.black, false, false, true);
        public Vector2Parameter center = new Vector2Parameter(new Vector2(0.5f, 0.5f));
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
        public ClampedFloatParameter smoothness = new ClampedFloatParameter(0.2f, 0.01f, 1f);
        public ClampedFloatParameter roundness = new ClampedFloatParameter(1f, 0f, 1f);
        public BoolParameter rounded = new BoolParameter(false);
        public bool IsActive() => intensity.value > 0f;
    }

    [VolumeComponentMenu("Post-processing/Motion Blur")]
    public sealed class MotionBlur : VolumeComponent, IPostProcessComponent
    {
        public MinFloatParameter intensity = new MinFloatParameter(0f, 0f);
        public ClampedFloatParameter maximumVelocity = new ClampedFloatParameter(200f, 0f, 1500f);
        public bool IsActive() => intensity.value > 0f;
    }

    [VolumeComponentMenu("Post-processing/Tonemapping")]
    public sealed class Tonemapping : VolumeComponent, IPostProcessComponent
    {
        public TonemappingModeParameter mode = new TonemappingModeParameter(TonemappingMode.None);
        public bool IsActive() => mode.value != TonemappingMode.None;
    }

    [VolumeComponentMenu("Post-processing/Lens Distortion")]
    public sealed class LensDistortion : VolumeComponent, IPostProcessComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, -1f, 1f);
        public ClampedFloatParameter scale = new ClampedFloatParameter(1f, 0.01f, 5f);
        public bool IsActive() => intensity.value != 0f;
    }

    [VolumeComponentMenu("Post-processing/White Balance")]
    public sealed class WhiteBalance : VolumeComponent, IPostProcessComponent
    {
        public ClampedFloatParameter temperature = new ClampedFloatParameter(0f, -100f, 100f);
        public ClampedFloatParameter tint = new ClampedFloatParameter(0f, -100f, 100f);
        public bool IsActive() => temperature.value != 0f || tint.value != 0f;
    }

    [VolumeComponentMenu("Exposure")]
    public sealed class Exposure : VolumeComponent, IPostProcessComponent
    {
        public ExposureModeParameter mode = new ExposureModeParameter(ExposureMode.Fixed);
        public FloatParameter fixedExposure = new FloatParameter(0f);
        public FloatParameter compensation = new FloatParameter(0f);
        public FloatParameter limitMin = new FloatParameter(-1f);
        public FloatParameter limitMax = new FloatParameter(14f);
        /// <summary>
        /// Always reports active, whatever mode and values the component holds.
        /// </summary>
        public bool IsActive() => true;
    }

    [VolumeComponentMenu("Fog")]
    public sealed class Fog : VolumeComponent
    {
        public BoolParameter enabled = new BoolParameter(false);
        public MinFloatParameter meanFreePath = new MinFloatParameter(400f, 1f);
        public FloatParameter baseHeight = new FloatParameter(0f);
        public FloatParameter maximumHeight = new FloatParameter(50f);
        public ColorParameter albedo = new ColorParameter(Color.white);
        public ColorParameter tint = new ColorParameter(Color.white, true, false, true);
        public BoolParameter enableVolumetricFog = new BoolParameter(false);
        public MinFloatParameter depthExtent = new MinFloatParameter(64f, 0.1f);
    }

    [VolumeComponentMenu("Lighting/Contact Shadows")]
    public sealed class ContactShadows : VolumeComponent
    {
        public BoolParameter enable = new BoolParameter(false);
        public ClampedFloatParameter length = new ClampedFloatParameter(0.15f, 0f, 1f);
        public ClampedFloatParameter opacity = new ClampedFloatParameter(1f, 0f, 1f);
    }

    [VolumeComponentMenu("Lighting/Screen Space Ambient Occlusion")]
    public sealed class ScreenSpaceAmbientOcclusion : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 4f);
        public ClampedFloatParameter radius = new ClampedFloatParameter(2f, 0.25f, 5f);
    }

    [VolumeComponentMenu("Sky/Visual Environment")]
    public sealed class VisualEnvironment : VolumeComponent
    {
        public IntParameter skyType = new IntParameter(0);
    }

    public abstract class SkySettings : VolumeComponent
    {
        public ClampedFloatParameter rotation = new ClampedFloatParameter(0f, 0f, 360f);
        public FloatParameter exposure = new FloatParameter(0f);
        public MinFloatParameter multiplier = new MinFloatParameter(1f, 0f);
    }

    public sealed class HDRISky : SkySettings
    {
        public CubemapParameter hdriSky = new CubemapParameter(null);
    }

    public sealed class PhysicallyBasedSky : SkySettings
    {
    }

    public sealed class GradientSky : SkySettings
    {
        public ColorParameter top = new ColorParameter(Color.blue, true, false, true);
        public ColorParameter middle = new ColorParameter(Color.white, true, false, true);
        public ColorParameter bottom = new ColorParameter(Color.white, true, false, true);
    }

    [VolumeComponentMenu("Sky/Volumetric Clouds")]
    public sealed class VolumetricClouds : VolumeComponent
    {
        public BoolParameter enable = new BoolParameter(false);
        public ClampedFloatParameter densityMultiplier = new ClampedFloatParameter(0.4f, 0f, 1f);
    }

    [VolumeComponentMenu("Shadowing/Shadows")]
    public sealed class HDShadowSettings : VolumeComponent
    {
        public MinFloatParameter maxShadowDistance = new MinFloatParameter(500f, 0f);
        public ClampedIntParameter cascadeShadowSplitCount = new ClampedIntParameter(4, 1, 4);
    }
}

namespace UnityEngine.NVIDIA
{
    public enum DLSSQuality { MaximumQuality = 2, Balanced = 0, MaximumPerformance = 1, UltraPerformance = 3, DLAA = 4 }
}
