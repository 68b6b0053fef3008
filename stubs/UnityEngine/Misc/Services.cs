// Stand-in for the Unity engine's AI navigation, video, web request and smaller platform modules (UnityEngine.AI, .Video, .Networking, .Animations, .XR, .Windows, .Android, .Analytics, .PlayerLoop, .SocialPlatforms, .TextCore.Text, .Jobs): plain and offline; no navigation mesh, no video decoding, no network.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    /// <summary>A path; the stand-in has no navigation mesh, so paths stay invalid and empty.</summary>
    public sealed class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
        /// <summary>
        /// Ignores results and always returns 0; Unity copies the path's corners into the array and
        /// returns how many it wrote.
        /// </summary>
        public int GetCornersNonAlloc(Vector3[] results) => 0;
        public void ClearCorners() => corners = new Vector3[0];
    }

    /// <summary>Navigation queries: there is no navigation mesh, so samples and paths find nothing.</summary>
    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // Always fails with an infinite position and distance; Unity searches the baked
            // navigation mesh within maxDistance.
            hit = new NavMeshHit { position = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity), distance = float.PositiveInfinity };
            return false;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            // Always clears the path, marks it invalid and returns false; Unity computes a path
            // over the baked mesh.
            path.ClearCorners();
            path.status = NavMeshPathStatus.PathInvalid;
            return false;
        }

        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            // Always reports no hit with a default NavMeshHit; Unity traces along the mesh and
            // returns true when blocked before the target.
            hit = default;
            return false;
        }

        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = default;
            return false;
        }

        /// <summary>
        /// Every name gives -1, which Unity returns only for unknown areas.
        /// </summary>
        public static int GetAreaFromName(string areaName) => -1;
    }

    /// <summary>An agent: destination and settings kept; it does not move (no navigation mesh).</summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float baseOffset { get; set; }
        public bool isStopped { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool autoBraking { get; set; } = true;
        public int areaMask { get; set; } = -1;
        public Vector3 velocity { get; set; }
        public Vector3 nextPosition { get; set; }
        /// <summary>
        /// These fixed values describe an agent that is never on a mesh, whatever destination is
        /// set.
        /// </summary>
        public bool hasPath => false;
        public bool pathPending => false;
        public bool isOnNavMesh => false;
        public float remainingDistance => float.PositiveInfinity;
        public NavMeshPath path { get; set; } = new NavMeshPath();
        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathInvalid;
        /// <summary>
        /// Only stores the destination and returns false; Unity requests a path and returns true
        /// when the request succeeds.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return false;
        }
        /// <summary>
        /// Starts from Vector3.zero, not the agent's position, and always fails anyway.
        /// </summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) => NavMesh.CalculatePath(Vector3.zero, targetPosition, areaMask, path);
        /// <summary>
        /// Moves the transform directly yet returns false; Unity returns true when the agent lands
        /// on the mesh.
        /// </summary>
        public bool Warp(Vector3 newPosition)
        {
            if (transform != null) transform.position = newPosition;
            return false;
        }
        /// <summary>
        /// ResetPath and Move do nothing here; in Unity they clear the path and move the agent
        /// along the mesh.
        /// </summary>
        public void ResetPath() { }
        public void Move(Vector3 offset) { }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool carving { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }
}

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane = 0, CameraNearPlane = 1, RenderTexture = 2, MaterialOverride = 3, APIOnly = 4 }
    public enum VideoSource { VideoClip = 0, Url = 1 }
    public enum VideoAudioOutputMode { None = 0, AudioSource = 1, Direct = 2, APIOnly = 3 }
    public enum VideoAspectRatio { NoScaling = 0, FitVertically = 1, FitHorizontally = 2, FitInside = 3, FitOutside = 4, Stretch = 5 }

    public sealed class VideoClip : Object
    {
        public double length { get; set; }
        public ulong frameCount { get; set; }
        public double frameRate { get; set; } = 30;
        public uint width { get; set; }
        public uint height { get; set; }
        public string originalPath { get; set; }
    }

    /// <summary>A video player: Prepare completes at once; Play runs until Stop (no frames are decoded).</summary>
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);

        public event EventHandler prepareCompleted;
        public event EventHandler started;
        public event EventHandler loopPointReached;
        public event ErrorEventHandler errorReceived;
        public event FrameReadyEventHandler frameReady;
        public event EventHandler seekCompleted;

        public VideoClip clip { get; set; }
        public string url { get; set; }
        public VideoSource source { get; set; }
        public VideoRenderMode renderMode { get; set; } = VideoRenderMode.CameraFarPlane;
        public RenderTexture targetTexture { get; set; }
        public Camera targetCamera { get; set; }
        public Renderer targetMaterialRenderer { get; set; }
        public string targetMaterialProperty { get; set; } = "_MainTex";
        public VideoAspectRatio aspectRatio { get; set; } = VideoAspectRatio.FitHorizontally;
        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.AudioSource;
        public bool playOnAwake { get; set; } = true;
        public bool waitForFirstFrame { get; set; } = true;
        public bool isLooping { get; set; }
        public bool skipOnDrop { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public double time { get; set; }
        public long frame { get; set; }
        public ulong frameCount => clip?.frameCount ?? 0;
        public double length => clip?.length ?? 0;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public bool isPaused => isPrepared && !isPlaying;
        public Texture texture => targetTexture;
        public void SetDirectAudioMute(ushort trackIndex, bool mute) { }
        public void SetDirectAudioVolume(ushort trackIndex, float volume) { }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        /// <summary>
        /// Completes synchronously, raising prepareCompleted before returning; Unity prepares in
        /// the background, so here a handler added after Prepare never runs.
        /// </summary>
        public void Prepare()
        {
            isPrepared = true;
            prepareCompleted?.Invoke(this);
        }

        /// <summary>
        /// Time and frame never advance, frameReady, errorReceived and seekCompleted are never
        /// raised, and setting time or frame does not seek.
        /// </summary>
        public void Play()
        {
            if (!isPrepared) Prepare();
            isPlaying = true;
            started?.Invoke(this);
        }

        public void Pause() => isPlaying = false;

        public void Stop()
        {
            isPlaying = false;
            isPrepared = false;
            time = 0;
            frame = 0;
        }

        /// <summary>Raises loopPointReached as the player does at the end of the clip.</summary>
        public void ReachEnd()
        {
            // Unity has no such method; the clip's end is reached only when code calls this, which
            // stops play unless isLooping.
            if (!isLooping) isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>A web request; offline, so every request completes with a connection error.</summary>
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbDELETE = "DELETE";
        public const string kHttpVerbHEAD = "HEAD";

        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        public UnityWebRequest() { }

        public UnityWebRequest(string url, string method = kHttpVerbGET)
        {
            this.url = url;
            this.method = method;
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public string error { get; private set; }
        public float downloadProgress => isDone ? 1f : 0f;
        public float uploadProgress => isDone ? 1f : 0f;
        public ulong downloadedBytes => 0;

        public void SetRequestHeader(string name, string value) => _headers[name] = value;
        public string GetRequestHeader(string name) => _headers.TryGetValue(name, out var v) ? v : null;
        public string GetResponseHeader(string name) => null;
        public Dictionary<string, string> GetResponseHeaders() => new Dictionary<string, string>();

        /// <summary>
        /// Never contacts the host: the request finishes inside this call with ConnectionError,
        /// responseCode 0 and a fixed message; timeout, headers and upload data are ignored.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            isDone = true;
            result = Result.ConnectionError;
            error = "Cannot connect to destination host";
            responseCode = 0;
            var op = new UnityWebRequestAsyncOperation(this);
            op.Complete();
            return op;
        }

        public void Abort()
        {
            isDone = true;
            result = Result.ConnectionError;
            error = "Request aborted";
        }

        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, kHttpVerbDELETE);
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, kHttpVerbHEAD);
        public static UnityWebRequest Put(string uri, string bodyData) => new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(bodyData ?? string.Empty)));
        public static UnityWebRequest Put(string uri, byte[] bodyData) => new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        public static UnityWebRequest Post(string uri, string postData, string contentType) => new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? string.Empty)) { contentType = contentType });
        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
        /// <summary>
        /// Uri.EscapeDataString writes a space as %20; Unity's EscapeURL writes it as +, and
        /// UnEscapeURL here leaves a + unchanged.
        /// </summary>
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? string.Empty);
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? string.Empty);
    }

    /// <summary>The pending request; it is complete when returned (offline), so completed handlers run at once.</summary>
    public class UnityWebRequestAsyncOperation : CustomYieldInstruction
    {
        private Action<UnityWebRequestAsyncOperation> _completed;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; }
        public bool isDone { get; private set; }
        public float progress => isDone ? 1f : 0f;
        public override bool keepWaiting => !isDone;

        public event Action<UnityWebRequestAsyncOperation> completed
        {
            add
            {
                // As the operation is done when returned, a handler added with += runs at once
                // inside the add; Unity calls it when the request completes.
                if (isDone) value?.Invoke(this);
                else _completed += value;
            }
            remove => _completed -= value;
        }

        internal void Complete()
        {
            isDone = true;
            _completed?.Invoke(this);
            _completed = null;
        }
    }

    public abstract class DownloadHandler : IDisposable
    {
        /// <summary>
        /// Always empty, so text is an empty string and no handler ever holds a response.
        /// </summary>
        public virtual byte[] data => new byte[0];
        public virtual string text => Encoding.UTF8.GetString(data);
        public bool isDone => true;
        public string error => null;
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture => null;
        public static Texture2D GetContent(UnityWebRequest www) => null;
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null);
        public static UnityWebRequest GetTexture(string uri, bool nonReadable) => GetTexture(uri);
    }

    public abstract class UploadHandler : IDisposable
    {
        public string contentType { get; set; }
        public virtual byte[] data => new byte[0];
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        private readonly byte[] _data;
        public UploadHandlerRaw(byte[] data) { _data = data ?? new byte[0]; }
        public override byte[] data => _data;
    }
}

namespace UnityEngine
{
    /// <summary>Form fields for a POST; kept and encoded as application/x-www-form-urlencoded.</summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => _fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };

        public byte[] data
        {
            get
            {
                var parts = new List<string>();
                foreach (var f in _fields) parts.Add(Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? string.Empty));
                return Encoding.UTF8.GetBytes(string.Join("&", parts));
            }
        }
    }
}

namespace UnityEngine.Animations
{
    public enum AxisSpace { Local, World }

    public struct ConstraintSource
    {
        public Transform sourceTransform { get; set; }
        public float weight { get; set; }
    }

    /// <summary>Constraints keep their sources and settings; they do not move the transform.</summary>
    public interface IConstraint
    {
        float weight { get; set; }
        bool constraintActive { get; set; }
        bool locked { get; set; }
        int sourceCount { get; }
        int AddSource(ConstraintSource source);
        void RemoveSource(int index);
        ConstraintSource GetSource(int index);
        void SetSource(int index, ConstraintSource source);
    }

    /// <summary>
    /// Sources and settings are only stored; unlike Unity's constraints, nothing here ever moves,
    /// rotates or scales the transform.
    /// </summary>
    public abstract class ConstraintBase : Behaviour, IConstraint
    {
        private readonly List<ConstraintSource> _sources = new List<ConstraintSource>();
        public float weight { get; set; } = 1f;
        public bool constraintActive { get; set; }
        public bool locked { get; set; }
        public int sourceCount => _sources.Count;
        public int AddSource(ConstraintSource source)
        {
            _sources.Add(source);
            return _sources.Count - 1;
        }
        public void RemoveSource(int index) => _sources.RemoveAt(index);
        public ConstraintSource GetSource(int index) => _sources[index];
        public void SetSource(int index, ConstraintSource source) => _sources[index] = source;
        public void GetSources(List<ConstraintSource> sources)
        {
            sources.Clear();
            sources.AddRange(_sources);
        }
        public void SetSources(List<ConstraintSource> sources)
        {
            _sources.Clear();
            _sources.AddRange(sources);
        }
    }

    public sealed class PositionConstraint : ConstraintBase
    {
        public Vector3 translationOffset { get; set; }
        public Vector3 translationAtRest { get; set; }
    }

    public sealed class RotationConstraint : ConstraintBase
    {
        public Vector3 rotationOffset { get; set; }
        public Vector3 rotationAtRest { get; set; }
    }

    public sealed class ParentConstraint : ConstraintBase
    {
    }

    public sealed class AimConstraint : ConstraintBase
    {
        public Vector3 aimVector { get; set; } = Vector3.forward;
        public Vector3 upVector { get; set; } = Vector3.up;
    }

    public sealed class LookAtConstraint : ConstraintBase
    {
        public float roll { get; set; }
    }

    public sealed class ScaleConstraint : ConstraintBase
    {
        public Vector3 scaleOffset { get; set; } = Vector3.one;
    }
}

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled { get; set; }
        public static bool isDeviceActive => false;
        public static string loadedDeviceName => string.Empty;
        public static float eyeTextureResolutionScale { get; set; } = 1f;
    }
}

namespace UnityEngine.Windows
{
    public static class CrashReporting
    {
        public static string crashReportFolder => string.Empty;
    }
}

namespace UnityEngine.Android
{
    public static class AndroidDevice
    {
        public static void SetSustainedPerformanceMode(bool enabled) { }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsSessionState { kSessionStopped, kSessionStarted, kSessionPaused, kSessionResumed }
}

namespace UnityEngine.PlayerLoop
{
    public struct TimeUpdate
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today, Week, AllTime }
}

namespace UnityEngine.TextCore.Text
{
    public enum TextOverflowMode { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page, Linked }
}

namespace UnityEngine.Jobs
{
    public interface IJobParallelForTransform
    {
        void Execute(int index, TransformAccess transform);
    }

    /// <summary>
    /// Setting these changes only this copy; Unity's TransformAccess writes through to the
    /// Transform being processed.
    /// </summary>
    public struct TransformAccess
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; }
    }
}

namespace UnityEngine.Experimental.GlobalIllumination
{
    public static class Lightmapping
    {
        public static void ResetDelegate() { }
    }
}

namespace UnityEngine.Rendering.VirtualTexturing.Debugging
{
    public struct Handle
    {
        public long handle;
        public string group;
        public string name;
        public int numLayers;
        public Material material;
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>The render pipeline's debug window widgets; `using static` of it resolves, the code uses none of them.</summary>
    public class DebugUI
    {
    }
}
