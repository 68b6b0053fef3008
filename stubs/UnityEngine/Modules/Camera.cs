// Stand-in for the Unity engine's cameras, lights and drawing entry points (UnityEngine.CoreModule): cameras project with real math from their transform and field of view over the screen size; lights, probes and Graphics keep settings and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }
    [Flags]
    public enum CameraType { Game = 1, SceneView = 2, Preview = 4, VR = 8, Reflection = 16 }
    public enum OpaqueSortMode { Default, FrontToBack, NoDistanceSort }
    public enum TransparencySortMode { Default, Perspective, Orthographic, CustomAxis }

    /// <summary>A camera. Projection is computed from the transform, fieldOfView (or orthographicSize), clip planes and the pixel size.</summary>
    public class Camera : Behaviour
    {
        private static readonly List<Camera> Cameras = new List<Camera>();
        private Matrix4x4? _projection;
        private Matrix4x4? _worldToCamera;
        private float? _aspect;

        public Camera()
        {
            Cameras.Add(this);
        }

        public delegate void CameraCallback(Camera cam);

        public static CameraCallback onPreCull;
        public static CameraCallback onPreRender;
        public static CameraCallback onPostRender;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                Cameras.RemoveAll(c => c == null);
                foreach (var c in Cameras)
                {
                    if (c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// current is always null here. Unity returns the camera being rendered during its render
        /// callbacks.
        /// </summary>
        public static Camera current => null;

        public static Camera[] allCameras
        {
            get
            {
                Cameras.RemoveAll(c => c == null);
                return Cameras.FindAll(c => c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy).ToArray();
            }
        }

        public static int allCamerasCount => allCameras.Length;

        public static int GetAllCameras(Camera[] cameras)
        {
            var all = allCameras;
            int n = Math.Min(all.Length, cameras.Length);
            Array.Copy(all, cameras, n);
            return n;
        }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public int targetDisplay { get; set; }
        public CameraType cameraType { get; set; } = CameraType.Game;
        public DepthTextureMode depthTextureMode { get; set; }
        public bool allowHDR { get; set; } = true;
        public bool allowMSAA { get; set; } = true;
        public bool allowDynamicResolution { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public bool usePhysicalProperties { get; set; }
        public float focalLength { get; set; } = 50f;
        public Vector2 sensorSize { get; set; } = new Vector2(36f, 24f);
        public Vector2 lensShift { get; set; }
        public float[] layerCullDistances { get; set; } = new float[32];
        public bool layerCullSpherical { get; set; }
        public OpaqueSortMode opaqueSortMode { get; set; }
        public TransparencySortMode transparencySortMode { get; set; }
        public bool stereoEnabled => false;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
            }
            set
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        /// <summary>
        /// Both equal the unscaled pixel size, so the dynamic resolution scaling that Unity applies
        /// is left out.
        /// </summary>
        public int scaledPixelWidth => pixelWidth;
        public int scaledPixelHeight => pixelHeight;

        public float aspect
        {
            get => _aspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f);
            set => _aspect = value;
        }

        public void ResetAspect() => _aspect = null;

        public Matrix4x4 projectionMatrix
        {
            get => _projection ?? (orthographic
                ? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane)
                : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane));
            set => _projection = value;
        }

        public Matrix4x4 nonJitteredProjectionMatrix { get => projectionMatrix; set => projectionMatrix = value; }
        public void ResetProjectionMatrix() => _projection = null;

        /// <summary>World to camera space (camera looks down -z, as the engine's view matrix does).</summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                if (_worldToCamera.HasValue) return _worldToCamera.Value;
                var flip = Matrix4x4.Scale(new Vector3(1f, 1f, -1f));
                return flip * Matrix4x4.TRS(Position, Rotation, Vector3.one).inverse;
            }
            set => _worldToCamera = value;
        }

        public void ResetWorldToCameraMatrix() => _worldToCamera = null;
        public Matrix4x4 cameraToWorldMatrix => worldToCameraMatrix.inverse;
        /// <summary>
        /// Returns the current view-projection product, where Unity gives the one from the previous
        /// frame. velocity likewise stays zero in this stub.
        /// </summary>
        public Matrix4x4 previousViewProjectionMatrix => projectionMatrix * worldToCameraMatrix;
        public Vector3 velocity => Vector3.zero;

        private Vector3 Position => transform != null ? transform.position : Vector3.zero;
        private Quaternion Rotation => transform != null ? transform.rotation : Quaternion.identity;

        /// <summary>Camera-local point (x right, y up, z forward) to viewport (0..1, z = distance along forward).</summary>
        private Vector3 LocalToViewport(Vector3 l)
        {
            if (orthographic)
            {
                return new Vector3(0.5f + l.x / (2f * orthographicSize * aspect), 0.5f + l.y / (2f * orthographicSize), l.z);
            }
            float t = (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
            float z = Math.Abs(l.z) < 1e-7f ? 1e-7f : l.z;
            return new Vector3(0.5f + l.x / (2f * z * t * aspect), 0.5f + l.y / (2f * z * t), l.z);
        }

        private Vector3 ViewportToLocal(Vector3 v)
        {
            if (orthographic)
            {
                return new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
            }
            float t = (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
            return new Vector3((v.x - 0.5f) * 2f * v.z * t * aspect, (v.y - 0.5f) * 2f * v.z * t, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position) => LocalToViewport(Quaternion.Inverse(Rotation) * (position - Position));
        /// <summary>
        /// In this and the other eye overloads the eye argument is ignored, and the mono result is
        /// returned.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position, MonoOrStereoscopicEye eye) => WorldToViewportPoint(position);
        public Vector3 ViewportToWorldPoint(Vector3 position) => Position + Rotation * ViewportToLocal(position);
        public Vector3 ViewportToWorldPoint(Vector3 position, MonoOrStereoscopicEye eye) => ViewportToWorldPoint(position);

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.width > 0f ? (position.x - r.x) / r.width : 0f, r.height > 0f ? (position.y - r.y) / r.height : 0f, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 WorldToScreenPoint(Vector3 position, MonoOrStereoscopicEye eye) => WorldToScreenPoint(position);
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
        public Vector3 ScreenToWorldPoint(Vector3 position, MonoOrStereoscopicEye eye) => ScreenToWorldPoint(position);

        public Ray ViewportPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                var p = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
                return new Ray(p, Rotation * Vector3.forward);
            }
            var far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
            var near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, (far - Position).normalized);
        }

        public Ray ViewportPointToRay(Vector3 position, MonoOrStereoscopicEye eye) => ViewportPointToRay(position);
        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));
        public Ray ScreenPointToRay(Vector3 position, MonoOrStereoscopicEye eye) => ScreenPointToRay(position);

        public void CalculateFrustumCorners(Rect viewport, float z, MonoOrStereoscopicEye eye, Vector3[] outCorners)
        {
            var corners = new[] { new Vector2(viewport.x, viewport.y), new Vector2(viewport.x, viewport.y + viewport.height), new Vector2(viewport.x + viewport.width, viewport.y + viewport.height), new Vector2(viewport.x + viewport.width, viewport.y) };
            for (int i = 0; i < 4 && i < outCorners.Length; i++)
            {
                var l = ViewportToLocal(new Vector3(corners[i].x, corners[i].y, z));
                outCorners[i] = l;
            }
        }

        public static float FieldOfViewToFocalLength(float fieldOfView, float sensorSize) => sensorSize * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
        public static float FocalLengthToFieldOfView(float focalLength, float sensorSize) => (float)(2.0 * Math.Atan(sensorSize * 0.5 / focalLength) * 180.0 / Math.PI);
        public static float HorizontalToVerticalFieldOfView(float horizontalFieldOfView, float aspectRatio) => (float)(2.0 * Math.Atan(Math.Tan(horizontalFieldOfView * Math.PI / 360.0) / aspectRatio) * 180.0 / Math.PI);
        public static float VerticalToHorizontalFieldOfView(float verticalFieldOfView, float aspectRatio) => (float)(2.0 * Math.Atan(Math.Tan(verticalFieldOfView * Math.PI / 360.0) * aspectRatio) * 180.0 / Math.PI);

        private readonly Dictionary<CameraEvent, List<CommandBuffer>> _buffers = new Dictionary<CameraEvent, List<CommandBuffer>>();

        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            if (!_buffers.TryGetValue(evt, out var l)) _buffers[evt] = l = new List<CommandBuffer>();
            l.Add(buffer);
        }

        public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            if (_buffers.TryGetValue(evt, out var l)) l.Remove(buffer);
        }

        public void RemoveCommandBuffers(CameraEvent evt) => _buffers.Remove(evt);
        public void RemoveAllCommandBuffers() => _buffers.Clear();
        public CommandBuffer[] GetCommandBuffers(CameraEvent evt) => _buffers.TryGetValue(evt, out var l) ? l.ToArray() : new CommandBuffer[0];
        /// <summary>
        /// Counts the events that have a buffer list, not the buffers themselves, where Unity
        /// counts the command buffers. For example, two buffers on one event give 1. An event whose
        /// list was emptied by RemoveCommandBuffer still counts.
        /// </summary>
        public int commandBufferCount => _buffers.Count;

        /// <summary>
        /// Render and the replacement-shader calls do nothing here, and this stub never invokes
        /// onPreCull, onPreRender or onPostRender. Unity renders and fires those callbacks.
        /// </summary>
        public void Render() { }
        public void RenderWithShader(Shader shader, string replacementTag) { }
        /// <summary>
        /// Each overload renders nothing and returns false. Unity renders the cube faces and
        /// returns true on success.
        /// </summary>
        public bool RenderToCubemap(Cubemap cubemap) => false;
        public bool RenderToCubemap(Cubemap cubemap, int faceMask) => false;
        public bool RenderToCubemap(RenderTexture cubemap) => false;
        public bool RenderToCubemap(RenderTexture cubemap, int faceMask) => false;
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetReplacementShader() { }
        /// <summary>
        /// Copies only these settings. Unity also copies the camera's other settings and makes this
        /// camera's transform and layer match the other camera.
        /// </summary>
        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            depth = other.depth;
            cullingMask = other.cullingMask;
            clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor;
            rect = other.rect;
            targetTexture = other.targetTexture;
        }

        public enum MonoOrStereoscopicEye { Left, Right, Mono }
        public enum StereoscopicEye { Left, Right }
    }

    /// <summary>Frustum planes and bounds tests, real math.</summary>
    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera) => CalculateFrustumPlanes(camera.projectionMatrix * camera.worldToCameraMatrix);

        public static Plane[] CalculateFrustumPlanes(Matrix4x4 worldToProjectionMatrix)
        {
            var planes = new Plane[6];
            CalculateFrustumPlanes(worldToProjectionMatrix, planes);
            return planes;
        }

        public static void CalculateFrustumPlanes(Camera camera, Plane[] planes) => CalculateFrustumPlanes(camera.projectionMatrix * camera.worldToCameraMatrix, planes);

        /// <summary>Left, right, bottom, top, near, far, as the engine orders them.</summary>
        public static void CalculateFrustumPlanes(Matrix4x4 m, Plane[] planes)
        {
            Vector4 r0 = m.GetRow(0), r1 = m.GetRow(1), r2 = m.GetRow(2), r3 = m.GetRow(3);
            Vector4[] p = { Add(r3, r0), Sub(r3, r0), Add(r3, r1), Sub(r3, r1), Add(r3, r2), Sub(r3, r2) };
            for (int i = 0; i < 6; i++)
            {
                var n = new Vector3(p[i].x, p[i].y, p[i].z);
                float len = n.magnitude;
                planes[i] = len > 0f ? new Plane(n / len, p[i].w / len) : new Plane(Vector3.up, 0f);
            }
        }

        private static Vector4 Add(Vector4 a, Vector4 b) => new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
        private static Vector4 Sub(Vector4 a, Vector4 b) => new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (var pl in planes)
            {
                var n = pl.normal;
                var e = bounds.extents;
                float r = e.x * Math.Abs(n.x) + e.y * Math.Abs(n.y) + e.z * Math.Abs(n.z);
                if (Vector3.Dot(n, bounds.center) + pl.distance + r < 0f)
                {
                    return false;
                }
            }
            return true;
        }

        public static Bounds CalculateBounds(Vector3[] positions, Matrix4x4 transform)
        {
            if (positions.Length == 0) return default;
            var b = new Bounds(transform.MultiplyPoint3x4(positions[0]), Vector3.zero);
            foreach (var p in positions) b.Encapsulate(transform.MultiplyPoint3x4(p));
            return b;
        }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3, Rectangle = 3, Disc = 4 }
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
    public enum LightRenderMode { Auto, ForcePixel, ForceVertex }
    public enum LightShadowResolution { FromQualitySettings = -1, Low = 0, Medium = 1, High = 2, VeryHigh = 3 }
    public enum LightmapBakeType { Realtime = 4, Baked = 2, Mixed = 1 }

    /// <summary>A light: its settings are kept.</summary>
    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float bounceIntensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public float innerSpotAngle { get; set; } = 21.8f;
        public float colorTemperature { get; set; } = 6570f;
        public bool useColorTemperature { get; set; }
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1f;
        public float shadowBias { get; set; } = 0.05f;
        public float shadowNormalBias { get; set; } = 0.4f;
        public float shadowNearPlane { get; set; } = 0.2f;
        public LightShadowResolution shadowResolution { get; set; } = LightShadowResolution.FromQualitySettings;
        public int cullingMask { get; set; } = -1;
        public int renderingLayerMask { get; set; } = 1;
        public Texture cookie { get; set; }
        public float cookieSize { get; set; } = 10f;
        public Flare flare { get; set; }
        public LightRenderMode renderMode { get; set; }
        public LightmapBakeType lightmapBakeType { get; set; } = LightmapBakeType.Realtime;
        public Vector2 areaSize { get; set; } = Vector2.one;
        public bool useBoundingSphereOverride { get; set; }
        public Vector4 boundingSphereOverride { get; set; }
        public LightShadowCasterMode lightShadowCasterMode { get; set; }
        public void Reset() { }
    }

    public enum LightShadowCasterMode { Default, NonLightmappedOnly, Everything }

    public sealed class Flare : Object
    {
    }

    public class LensFlare : Behaviour
    {
        public Flare flare { get; set; }
        public float brightness { get; set; } = 1f;
        public float fadeSpeed { get; set; } = 3f;
        public Color color { get; set; } = Color.white;
    }

    public class Skybox : Behaviour
    {
        public Material material { get; set; }
    }

    /// <summary>A reflection probe: its settings kept; rendering a probe completes at once with nothing drawn.</summary>
    public sealed class ReflectionProbe : Behaviour
    {
        private int _renderId;
        public ReflectionProbeMode mode { get; set; }
        public ReflectionProbeRefreshMode refreshMode { get; set; }
        public ReflectionProbeTimeSlicingMode timeSlicingMode { get; set; }
        public Vector3 size { get; set; } = new Vector3(10f, 10f, 10f);
        public Vector3 center { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float intensity { get; set; } = 1f;
        public float blendDistance { get; set; } = 1f;
        public int importance { get; set; } = 1;
        public bool boxProjection { get; set; }
        public bool hdr { get; set; } = true;
        public int resolution { get; set; } = 128;
        public int cullingMask { get; set; } = -1;
        public ReflectionProbeClearFlags clearFlags { get; set; }
        public Color backgroundColor { get; set; }
        public Texture customBakedTexture { get; set; }
        public Texture bakedTexture { get; set; }
        public Texture realtimeTexture { get; set; }
        public Texture texture => mode == ReflectionProbeMode.Custom ? customBakedTexture : (mode == ReflectionProbeMode.Realtime ? realtimeTexture : bakedTexture);
        public Bounds bounds => new Bounds((transform != null ? transform.position : Vector3.zero) + center, size);
        public int RenderProbe() => RenderProbe(null);
        /// <summary>
        /// The ids returned start at 1 and rise by one per call. No texture is written, so
        /// realtimeTexture keeps whatever was assigned to it.
        /// </summary>
        public int RenderProbe(RenderTexture targetTexture) => ++_renderId;
        public bool IsFinishedRendering(int renderId) => true;
        public void Reset() { }
    }

    public enum ReflectionProbeClearFlags { Skybox = 1, SolidColor = 2 }

    /// <summary>Levels of detail of a group; ForceLOD and the list of LODs kept.</summary>
    public class LODGroup : Component
    {
        private LOD[] _lods = new LOD[0];
        public bool enabled { get; set; } = true;
        public Vector3 localReferencePoint { get; set; }
        public float size { get; set; } = 1f;
        public int lodCount => _lods.Length;
        public LODFadeMode fadeMode { get; set; }
        public bool animateCrossFading { get; set; }
        public int forcedLOD { get; private set; } = -1;
        public LOD[] GetLODs() => (LOD[])_lods.Clone();
        public void SetLODs(LOD[] lods) => _lods = (LOD[])lods.Clone();
        public void RecalculateBounds() { }
        public void ForceLOD(int index) => forcedLOD = index;
        public static float crossFadeAnimationDuration { get; set; } = 0.5f;
    }

    public enum LODFadeMode { None, CrossFade, SpeedTree }

    public struct LOD
    {
        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
            fadeTransitionWidth = 0f;
        }

        public float screenRelativeTransitionHeight;
        public float fadeTransitionWidth;
        public Renderer[] renderers;
    }

    /// <summary>Immediate drawing: nothing is drawn; copies between textures copy pixels where both hold them.</summary>
    public static class Graphics
    {
        /// <summary>
        /// Both are default values here, not the buffers of the active render target.
        /// </summary>
        public static RenderBuffer activeColorBuffer => default;
        public static RenderBuffer activeDepthBuffer => default;
        /// <summary>
        /// Every Blit overload does nothing here, so dest keeps its old content. Unity copies
        /// source into dest, through mat when one is given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass, int destDepthSlice) { }
        public static void Blit(Texture source, Material mat, int pass = -1) { }
        public static void Blit(Texture source, RenderTexture dest, Vector2 scale, Vector2 offset) { }
        public static void CopyTexture(Texture src, Texture dst)
        {
            if (src is Texture2D s && dst is Texture2D d && s.width == d.width && s.height == d.height) d.SetPixels(s.GetPixels());
        }
        /// <summary>
        /// The element and mip arguments are ignored in this and the next overload, and the whole
        /// texture is copied as in the two-argument form.
        /// </summary>
        public static void CopyTexture(Texture src, int srcElement, Texture dst, int dstElement) => CopyTexture(src, dst);
        public static void CopyTexture(Texture src, int srcElement, int srcMip, Texture dst, int dstElement, int dstMip) => CopyTexture(src, dst);
        /// <summary>
        /// The region overload copies nothing here, unlike Unity, which copies the given rectangle.
        /// </summary>
        public static void CopyTexture(Texture src, int srcElement, int srcMip, int srcX, int srcY, int srcWidth, int srcHeight, Texture dst, int dstElement, int dstMip, int dstX, int dstY) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer, Camera camera = null, int submeshIndex = 0, MaterialPropertyBlock properties = null, bool castShadows = true, bool receiveShadows = true, bool useLightProbes = true) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera = null, int submeshIndex = 0, MaterialPropertyBlock properties = null, bool castShadows = true, bool receiveShadows = true, bool useLightProbes = true) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex, MaterialPropertyBlock properties, ShadowCastingMode castShadows, bool receiveShadows = true, Transform probeAnchor = null, bool useLightProbes = true) { }
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation, int materialIndex) { }
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix, int materialIndex) { }
        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count = -1, MaterialPropertyBlock properties = null, ShadowCastingMode castShadows = ShadowCastingMode.On, bool receiveShadows = true, int layer = 0, Camera camera = null, LightProbeUsage lightProbeUsage = LightProbeUsage.BlendProbes) { }
        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, List<Matrix4x4> matrices, MaterialPropertyBlock properties = null, ShadowCastingMode castShadows = ShadowCastingMode.On, bool receiveShadows = true, int layer = 0, Camera camera = null, LightProbeUsage lightProbeUsage = LightProbeUsage.BlendProbes) { }
        public static void DrawMeshInstancedIndirect(Mesh mesh, int submeshIndex, Material material, Bounds bounds, ComputeBuffer bufferWithArgs, int argsOffset = 0, MaterialPropertyBlock properties = null, ShadowCastingMode castShadows = ShadowCastingMode.On, bool receiveShadows = true, int layer = 0, Camera camera = null, LightProbeUsage lightProbeUsage = LightProbeUsage.BlendProbes) { }
        public static void DrawProcedural(Material material, Bounds bounds, MeshTopology topology, int vertexCount, int instanceCount = 1, Camera camera = null, MaterialPropertyBlock properties = null, ShadowCastingMode castShadows = ShadowCastingMode.On, bool receiveShadows = true, int layer = 0) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat = null, int pass = -1) { }
        public static void ExecuteCommandBuffer(CommandBuffer buffer) { }
        public static void ExecuteCommandBufferAsync(CommandBuffer buffer, ComputeQueueType queueType) { }
        public static void SetRenderTarget(RenderTexture rt) => RenderTexture.active = rt;
        public static void ClearRandomWriteTargets() { }
    }

    public struct RenderBuffer
    {
    }

    /// <summary>Low-level immediate drawing: calls are accepted and draw nothing.</summary>
    public static class GL
    {
        public const int TRIANGLES = 4;
        public const int TRIANGLE_STRIP = 5;
        public const int QUADS = 7;
        public const int LINES = 1;
        public const int LINE_STRIP = 2;
        public static bool wireframe { get; set; }
        public static bool sRGBWrite { get; set; }
        public static bool invertCulling { get; set; }
        public static Matrix4x4 modelview { get; set; } = Matrix4x4.identity;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void LoadIdentity() { }
        public static void LoadPixelMatrix() { }
        public static void LoadProjectionMatrix(Matrix4x4 mat) { }
        public static void MultMatrix(Matrix4x4 m) { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex(Vector3 v) { }
        public static void Vertex3(float x, float y, float z) { }
        public static void TexCoord(Vector3 v) { }
        public static void TexCoord2(float x, float y) { }
        public static void Color(Color c) { }
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f) { }
        public static void Viewport(Rect pixelRect) { }
        public static void Flush() { }
        public static void IssuePluginEvent(IntPtr callback, int eventID) { }
        /// <summary>
        /// Returns proj unchanged. Unity adapts it to the graphics API's depth range and, for
        /// render targets, its vertical flip.
        /// </summary>
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) => proj;
    }

    public enum ShadowQuality { Disable = 0, HardOnly = 1, All = 2 }
    public enum ShadowResolution { Low = 0, Medium = 1, High = 2, VeryHigh = 3 }
    public enum ShadowProjection { CloseFit = 0, StableFit = 1 }
    public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }
    public enum ShadowmaskMode { Shadowmask = 0, DistanceShadowmask = 1 }

    /// <summary>Quality settings: the levels and every value set are kept.</summary>
    public static class QualitySettings
    {
        private static int _level = 2;

        public static string[] names { get; set; } = { "Low", "Medium", "High", "Ultra" };
        public static event Action<int, int> activeQualityLevelChanged;
        public static int GetQualityLevel() => _level;

        /// <summary>
        /// applyExpensiveChanges is ignored here.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            if (index < 0 || index >= names.Length || index == _level)
            {
                return;
            }
            int from = _level;
            _level = index;
            activeQualityLevelChanged?.Invoke(from, index);
        }

        /// <summary>
        /// Returns renderPipeline for any index. Unity returns the asset assigned to that quality
        /// level.
        /// </summary>
        public static RenderPipelineAsset GetRenderPipelineAssetAt(int index) => renderPipeline;
        public static RenderPipelineAsset renderPipeline { get; set; }
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static float lodBias { get; set; } = 1f;
        public static int maximumLODLevel { get; set; }
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.High;
        public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;
        public static ShadowmaskMode shadowmaskMode { get; set; }
        public static float shadowDistance { get; set; } = 150f;
        public static int shadowCascades { get; set; } = 4;
        public static int pixelLightCount { get; set; } = 4;
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
        public static int masterTextureLimit { get; set; }
        public static int globalTextureMipmapLimit { get => masterTextureLimit; set => masterTextureLimit = value; }
        public static bool realtimeReflectionProbes { get; set; } = true;
        public static bool softParticles { get; set; } = true;
        public static bool billboardsFaceCameraPosition { get; set; } = true;
        public static int asyncUploadTimeSlice { get; set; } = 2;
        public static int asyncUploadBufferSize { get; set; } = 16;
        public static bool streamingMipmapsActive { get; set; }
        public static float streamingMipmapsMemoryBudget { get; set; } = 512f;
        public static int particleRaycastBudget { get; set; } = 4096;
        public static int skinWeights { get; set; } = 4;
        public static float resolutionScalingFixedDPIFactor { get; set; } = 1f;
    }

    /// <summary>Scene render settings: kept as set.</summary>
    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color ambientLight { get; set; } = Color.gray;
        public static Color ambientSkyColor { get; set; } = Color.gray;
        public static Color ambientEquatorColor { get; set; } = Color.gray;
        public static Color ambientGroundColor { get; set; } = Color.gray;
        public static float ambientIntensity { get; set; } = 1f;
        public static AmbientMode ambientMode { get; set; }
        public static SphericalHarmonicsL2 ambientProbe { get; set; }
        public static Material skybox { get; set; }
        public static Light sun { get; set; }
        public static float reflectionIntensity { get; set; } = 1f;
        public static int reflectionBounces { get; set; } = 1;
        public static Texture customReflection { get; set; }
        public static DefaultReflectionMode defaultReflectionMode { get; set; }
        public static Color subtractiveShadowColor { get; set; }
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static class DynamicGI
    {
        /// <summary>
        /// Both calls do nothing here. Unity updates the environment lighting and the renderer's
        /// emissive colour.
        /// </summary>
        public static void UpdateEnvironment() { }
        public static void SetEmissive(Renderer renderer, Color color) { }
        public static float indirectScale { get; set; } = 1f;
    }

    /// <summary>Editor gizmos: nothing is drawn; colour and matrix are kept.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawRay(Ray r) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawMesh(Mesh mesh, Vector3 position = default, Quaternion rotation = default, Vector3 scale = default) { }
        public static void DrawMesh(Mesh mesh, int submeshIndex, Vector3 position = default, Quaternion rotation = default, Vector3 scale = default) { }
        public static void DrawWireMesh(Mesh mesh, Vector3 position = default, Quaternion rotation = default, Vector3 scale = default) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling = true) { }
        public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect) { }
        public static void DrawGUITexture(Rect screenRect, Texture texture) { }
    }

    public class OcclusionArea : Component
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class OcclusionPortal : Component
    {
        public bool open { get; set; } = true;
    }

    public class Projector : Behaviour
    {
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public float fieldOfView { get; set; } = 60f;
        public float aspectRatio { get; set; } = 1f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
        public int ignoreLayers { get; set; }
        public Material material { get; set; }
    }
}
