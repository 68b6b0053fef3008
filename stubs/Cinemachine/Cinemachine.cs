// Stand-in for Cinemachine 2 (Cinemachine): virtual cameras keep priority, follow, look-at and lens; the brain picks the live camera of highest priority and places its camera there.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Cinemachine
{
    /// <summary>What the brain and the core see of a virtual camera.</summary>
    public interface ICinemachineCamera
    {
        string Name { get; }
        string Description { get; }
        int Priority { get; set; }
        Transform LookAt { get; set; }
        Transform Follow { get; set; }
        CameraState State { get; }
        GameObject VirtualCameraGameObject { get; }
        bool IsValid { get; }
        ICinemachineCamera ParentCamera { get; }
        bool IsLiveChild(ICinemachineCamera vcam, bool dominantChildOnly = false);
        void OnTargetObjectWarped(Transform target, Vector3 positionDelta);
    }

    /// <summary>The registry of brains and live virtual cameras.</summary>
    public sealed class CinemachineCore
    {
        /// <summary>The stages of the camera pipeline, in order.</summary>
        public enum Stage
        {
            Body,
            Aim,
            Noise,
            Finalize,
        }

        public static readonly string kVersionString = "2.8.9";

        private static CinemachineCore instance;
        private static bool hooked;
        private readonly List<CinemachineBrain> brains = new List<CinemachineBrain>();
        private readonly List<CinemachineVirtualCameraBase> cameras = new List<CinemachineVirtualCameraBase>();
        private int activationCounter;

        public static CinemachineCore Instance
        {
            get
            {
                if (instance == null)
                {
                    if (!hooked)
                    {
                        hooked = true;
                        Engine.Resetting += () => instance = null;
                    }
                    instance = new CinemachineCore();
                }
                return instance;
            }
        }

        public static float UniformDeltaTimeOverride = -1f;
        public static float CurrentTimeOverride = -1f;

        /// <summary>Raised when a brain's live camera changes: the new camera, then the old.</summary>
        public static CinemachineBrain.VcamActivatedEvent CameraActivatedEvent = new CinemachineBrain.VcamActivatedEvent();

        /// <summary>Raised when a brain cuts to another camera.</summary>
        public static CinemachineBrain.BrainEvent CameraCutEvent = new CinemachineBrain.BrainEvent();

        public static float DeltaTime => UniformDeltaTimeOverride >= 0f ? UniformDeltaTimeOverride : Time.deltaTime;

        public static float CurrentTime => CurrentTimeOverride >= 0f ? CurrentTimeOverride : Time.time;

        public int BrainCount => brains.Count;

        public CinemachineBrain GetActiveBrain(int index)
        {
            return index >= 0 && index < brains.Count ? brains[index] : null;
        }

        public int VirtualCameraCount => cameras.Count;

        /// <summary>The enabled cameras, highest priority first; equal priorities most recently enabled first.</summary>
        public CinemachineVirtualCameraBase GetVirtualCamera(int index)
        {
            List<CinemachineVirtualCameraBase> sorted = SortedCameras();
            return index >= 0 && index < sorted.Count ? sorted[index] : null;
        }

        public bool IsLive(ICinemachineCamera vcam)
        {
            foreach (CinemachineBrain brain in brains)
            {
                if (brain != null && brain.IsLive(vcam))
                {
                    return true;
                }
            }
            return false;
        }

        internal List<CinemachineVirtualCameraBase> SortedCameras()
        {
            cameras.RemoveAll(c => c == null);
            List<CinemachineVirtualCameraBase> sorted = new List<CinemachineVirtualCameraBase>(cameras);
            sorted.Sort((a, b) => a.Priority != b.Priority ? b.Priority.CompareTo(a.Priority) : b.ActivationId.CompareTo(a.ActivationId));
            return sorted;
        }

        internal void AddActiveCamera(CinemachineVirtualCameraBase vcam)
        {
            cameras.Remove(vcam);
            cameras.Add(vcam);
            vcam.ActivationId = ++activationCounter;
        }

        internal void RemoveActiveCamera(CinemachineVirtualCameraBase vcam)
        {
            cameras.Remove(vcam);
        }

        internal void AddActiveBrain(CinemachineBrain brain)
        {
            brains.Remove(brain);
            brains.Insert(0, brain);
        }

        internal void RemoveActiveBrain(CinemachineBrain brain)
        {
            brains.Remove(brain);
        }
    }

    /// <summary>Lens values a virtual camera hands to the brain's camera.</summary>
    [Serializable]
    public struct LensSettings
    {
        public static LensSettings Default = new LensSettings(40f, 10f, 0.1f, 5000f, 0f);

        public float FieldOfView;
        public float OrthographicSize;
        public float NearClipPlane;
        public float FarClipPlane;
        public float Dutch;
        public bool Orthographic;
        public Vector2 LensShift;

        public LensSettings(float verticalFOV, float orthographicSize, float nearClip, float farClip, float dutch)
        {
            FieldOfView = verticalFOV;
            OrthographicSize = orthographicSize;
            NearClipPlane = nearClip;
            FarClipPlane = farClip;
            Dutch = dutch;
            Orthographic = false;
            LensShift = Vector2.zero;
        }

        public static LensSettings Lerp(LensSettings lensA, LensSettings lensB, float t)
        {
            t = Mathf.Clamp01(t);
            LensSettings blend = t < 0.5f ? lensA : lensB;
            blend.FieldOfView = Mathf.Lerp(lensA.FieldOfView, lensB.FieldOfView, t);
            blend.OrthographicSize = Mathf.Lerp(lensA.OrthographicSize, lensB.OrthographicSize, t);
            blend.NearClipPlane = Mathf.Lerp(lensA.NearClipPlane, lensB.NearClipPlane, t);
            blend.FarClipPlane = Mathf.Lerp(lensA.FarClipPlane, lensB.FarClipPlane, t);
            blend.Dutch = Mathf.Lerp(lensA.Dutch, lensB.Dutch, t);
            return blend;
        }
    }

    /// <summary>A camera pose and lens as the pipeline hands it on.</summary>
    public struct CameraState
    {
        public LensSettings Lens;
        public Vector3 ReferenceUp;
        public Vector3 ReferenceLookAt;
        public Vector3 RawPosition;
        public Quaternion RawOrientation;
        public Vector3 PositionDampingBypass;
        public float ShotQuality;
        public Vector3 PositionCorrection;
        public Quaternion OrientationCorrection;

        /// <summary>The layers the brain's camera draws while this state is live.</summary>
        public LayerMask CullingMask;

        public static Vector3 kNoPoint = new Vector3(float.NaN, float.NaN, float.NaN);

        public static CameraState Default => new CameraState
        {
            Lens = LensSettings.Default,
            ReferenceUp = Vector3.up,
            ReferenceLookAt = kNoPoint,
            RawPosition = Vector3.zero,
            RawOrientation = Quaternion.identity,
            ShotQuality = 1f,
            PositionCorrection = Vector3.zero,
            OrientationCorrection = Quaternion.identity,
        };

        public bool HasLookAt => !float.IsNaN(ReferenceLookAt.x);

        public Vector3 CorrectedPosition => RawPosition + PositionCorrection;

        public Quaternion CorrectedOrientation => RawOrientation * OrientationCorrection;

        public Vector3 FinalPosition => RawPosition + PositionCorrection;

        public Quaternion FinalOrientation => RawOrientation * OrientationCorrection;
    }

    /// <summary>How the brain blends into a camera; kept as set (the brain cuts).</summary>
    [Serializable]
    public struct CinemachineBlendDefinition
    {
        public enum Style
        {
            Cut,
            EaseInOut,
            EaseIn,
            EaseOut,
            HardIn,
            HardOut,
            Linear,
            Custom,
        }

        public Style m_Style;
        public float m_Time;
        public AnimationCurve m_CustomCurve;

        public CinemachineBlendDefinition(Style style, float time)
        {
            m_Style = style;
            m_Time = time;
            m_CustomCurve = null;
        }

        public float BlendTime => m_Style == Style.Cut ? 0f : m_Time;
    }

    /// <summary>Custom blends between named cameras; kept as set.</summary>
    public class CinemachineBlenderSettings : ScriptableObject
    {
        [Serializable]
        public struct CustomBlend
        {
            public string m_From;
            public string m_To;
            public CinemachineBlendDefinition m_Blend;
        }

        public CustomBlend[] m_CustomBlends;
    }

    /// <summary>A blend in progress between two cameras.</summary>
    public class CinemachineBlend
    {
        public ICinemachineCamera CamA;
        public ICinemachineCamera CamB;
        public float TimeInBlend;
        public float Duration;

        public bool IsComplete => TimeInBlend >= Duration;
    }

    /// <summary>
    /// A virtual camera: a priority, targets and a lens. It registers with the core while enabled;
    /// extensions on its GameObject run over its state.
    /// </summary>
    public abstract class CinemachineVirtualCameraBase : MonoBehaviour, ICinemachineCamera
    {
        /// <summary>When a standby camera updates its state.</summary>
        public enum StandbyUpdateMode
        {
            Never,
            Always,
            RoundRobin,
        }

        /// <summary>Blend hints.</summary>
        public enum BlendHint
        {
            None,
            SphericalPosition,
            CylindricalPosition,
            ScreenSpaceAimWhenTargetsDiffer,
        }

        [SerializeField]
        public int m_Priority = 10;
        /// <summary>
        /// Ignored here: only the live camera's state is ever updated. Cinemachine also updates
        /// standby cameras according to this mode.
        /// </summary>
        public StandbyUpdateMode m_StandbyUpdate = StandbyUpdateMode.RoundRobin;
        public string[] m_ExcludedPropertiesInInspector = new string[0];

        private readonly List<CinemachineExtension> extensions = new List<CinemachineExtension>();
        internal int ActivationId;

        public int Priority
        {
            get => m_Priority;
            set => m_Priority = value;
        }

        public string Name => name;

        public virtual string Description => string.Empty;

        public abstract Transform LookAt { get; set; }

        public abstract Transform Follow { get; set; }

        public abstract CameraState State { get; }

        public GameObject VirtualCameraGameObject => this == null ? null : gameObject;

        public virtual bool IsValid => this != null;

        /// <summary>
        /// Always null here. In Cinemachine, a camera that is a child of a manager camera gives
        /// that manager.
        /// </summary>
        public ICinemachineCamera ParentCamera => null;

        public bool PreviousStateIsValid { get; set; }

        public bool FollowTargetAttachment { get; set; } = true;

        public bool LookAtTargetAttachment { get; set; } = true;

        public List<CinemachineExtension> mExtensions => extensions;

        public virtual bool IsLiveChild(ICinemachineCamera vcam, bool dominantChildOnly = false)
        {
            return false;
        }

        public bool IsLive => CinemachineCore.Instance.IsLive(this);

        public virtual void OnTargetObjectWarped(Transform target, Vector3 positionDelta)
        {
            foreach (CinemachineExtension extension in extensions)
            {
                extension.OnTargetObjectWarped(target, positionDelta);
            }
        }

        public virtual void ForceCameraPosition(Vector3 pos, Quaternion rot)
        {
            transform.position = pos;
            transform.rotation = rot;
        }

        public virtual void OnTransitionFromCamera(ICinemachineCamera fromCam, Vector3 worldUp, float deltaTime)
        {
        }

        /// <summary>Puts this camera first among those of equal priority.</summary>
        public void MoveToTopOfPrioritySubqueue()
        {
            if (isActiveAndEnabled)
            {
                CinemachineCore.Instance.AddActiveCamera(this);
            }
        }

        public void AddExtension(CinemachineExtension extension)
        {
            if (!extensions.Contains(extension))
            {
                extensions.Add(extension);
            }
        }

        public void RemoveExtension(CinemachineExtension extension)
        {
            extensions.Remove(extension);
        }

        /// <summary>Runs the extensions over a state for one pipeline stage.</summary>
        protected void InvokePostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState newState, float deltaTime)
        {
            foreach (CinemachineExtension extension in extensions.ToArray())
            {
                if (extension != null && extension.enabled)
                {
                    extension.InvokePostPipelineStageCallback(vcam, stage, ref newState, deltaTime);
                }
            }
        }

        /// <summary>Makes the state for this frame from the transform, the lens and the pipeline.</summary>
        public abstract void InternalUpdateCameraState(Vector3 worldUp, float deltaTime);

        protected virtual void OnEnable()
        {
            CinemachineCore.Instance.AddActiveCamera(this);
        }

        protected virtual void OnDisable()
        {
            CinemachineCore.Instance.RemoveActiveCamera(this);
        }

        protected virtual void OnDestroy()
        {
            CinemachineCore.Instance.RemoveActiveCamera(this);
        }
    }

    /// <summary>The usual virtual camera: follow and look-at targets, a lens, and pipeline components.</summary>
    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public Transform m_LookAt;
        public Transform m_Follow;
        public LensSettings m_Lens = LensSettings.Default;
        public BlendHint m_BlendHint;

        private readonly List<CinemachineComponentBase> pipeline = new List<CinemachineComponentBase>();
        private CameraState state = CameraState.Default;

        public override Transform LookAt
        {
            get => m_LookAt;
            set => m_LookAt = value;
        }

        public override Transform Follow
        {
            get => m_Follow;
            set => m_Follow = value;
        }

        public override CameraState State => state;

        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            pipeline.RemoveAll(c => c == null);
            foreach (CinemachineComponentBase component in pipeline)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return GetComponent<T>();
        }

        public CinemachineComponentBase GetCinemachineComponent(CinemachineCore.Stage stage)
        {
            pipeline.RemoveAll(c => c == null);
            return pipeline.Find(c => c.Stage == stage);
        }

        public CinemachineComponentBase[] GetComponentPipeline()
        {
            pipeline.RemoveAll(c => c == null);
            return pipeline.ToArray();
        }

        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            T component = gameObject.AddComponent<T>();
            pipeline.RemoveAll(c => c == null || c.Stage == component.Stage);
            pipeline.Add(component);
            component.VirtualCameraOwner = this;
            return component;
        }

        public void DestroyCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            T component = GetCinemachineComponent<T>();
            if (component != null)
            {
                pipeline.Remove(component);
                Destroy(component);
            }
        }

        public override void InternalUpdateCameraState(Vector3 worldUp, float deltaTime)
        {
            CameraState next = CameraState.Default;
            next.Lens = m_Lens;
            next.ReferenceUp = worldUp;
            next.RawPosition = transform.position;
            next.RawOrientation = transform.rotation;
            if (m_LookAt != null)
            {
                next.ReferenceLookAt = m_LookAt.position;
            }
            // Extensions' PrePipelineMutateCameraStateCallback is never called in this stub,
            // unlike Cinemachine, which runs it before the Body stage.
            pipeline.RemoveAll(c => c == null);
            foreach (CinemachineCore.Stage stage in new[] { CinemachineCore.Stage.Body, CinemachineCore.Stage.Aim, CinemachineCore.Stage.Noise })
            {
                foreach (CinemachineComponentBase component in pipeline)
                {
                    if (component.Stage == stage && component.enabled)
                    {
                        component.MutateCameraState(ref next, deltaTime);
                    }
                }
                InvokePostPipelineStageCallback(this, stage, ref next, deltaTime);
            }
            InvokePostPipelineStageCallback(this, CinemachineCore.Stage.Finalize, ref next, deltaTime);
            state = next;
            PreviousStateIsValid = true;
        }
    }

    /// <summary>A stage of a virtual camera's pipeline.</summary>
    public abstract class CinemachineComponentBase : MonoBehaviour
    {
        internal CinemachineVirtualCameraBase VirtualCameraOwner;

        public CinemachineVirtualCameraBase VirtualCamera
        {
            get
            {
                if (VirtualCameraOwner == null)
                {
                    VirtualCameraOwner = GetComponent<CinemachineVirtualCameraBase>();
                }
                return VirtualCameraOwner;
            }
        }

        public Transform FollowTarget => VirtualCamera == null ? null : VirtualCamera.Follow;

        public Transform LookAtTarget => VirtualCamera == null ? null : VirtualCamera.LookAt;

        public CameraState VcamState => VirtualCamera == null ? CameraState.Default : VirtualCamera.State;

        public virtual bool IsValid => enabled;

        public abstract CinemachineCore.Stage Stage { get; }

        /// <summary>Changes the camera state for this stage; the stand-in components keep their settings and change nothing.</summary>
        public abstract void MutateCameraState(ref CameraState curState, float deltaTime);

        public virtual void OnTargetObjectWarped(Transform target, Vector3 positionDelta)
        {
        }
    }

    /// <summary>Hooks into a virtual camera's pipeline after each stage.</summary>
    public abstract class CinemachineExtension : MonoBehaviour
    {
        private CinemachineVirtualCameraBase vcam;

        public CinemachineVirtualCameraBase VirtualCamera
        {
            get
            {
                if (vcam == null)
                {
                    vcam = GetComponent<CinemachineVirtualCameraBase>();
                }
                return vcam;
            }
        }

        protected virtual void Awake()
        {
            ConnectToVcam(true);
        }

        protected virtual void OnEnable()
        {
            ConnectToVcam(true);
        }

        protected virtual void OnDestroy()
        {
            ConnectToVcam(false);
        }

        protected virtual void ConnectToVcam(bool connect)
        {
            CinemachineVirtualCameraBase camera = VirtualCamera;
            if (camera == null)
            {
                return;
            }
            if (connect)
            {
                camera.AddExtension(this);
            }
            else
            {
                camera.RemoveExtension(this);
            }
        }

        public virtual void PrePipelineMutateCameraStateCallback(CinemachineVirtualCameraBase vcam, ref CameraState curState, float deltaTime)
        {
        }

        public void InvokePostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
            PostPipelineStageCallback(vcam, stage, ref state, deltaTime);
        }

        protected abstract void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime);

        public virtual void OnTargetObjectWarped(Transform target, Vector3 positionDelta)
        {
        }

        public virtual bool OnTransitionFromCamera(ICinemachineCamera fromCam, Vector3 worldUp, float deltaTime)
        {
            return false;
        }
    }

    /// <summary>
    /// Sits on the camera: each LateUpdate it takes the enabled virtual camera of highest priority,
    /// runs its pipeline and moves its own transform to the result. Blends are kept as settings; the
    /// brain cuts.
    /// </summary>
    public class CinemachineBrain : MonoBehaviour
    {
        /// <summary>When the brain updates.</summary>
        public enum UpdateMethod
        {
            FixedUpdate,
            LateUpdate,
            SmartUpdate,
            ManualUpdate,
        }

        /// <summary>When blends update.</summary>
        public enum BrainUpdateMethod
        {
            FixedUpdate,
            LateUpdate,
        }

        [Serializable]
        public class BrainEvent : UnityEvent<CinemachineBrain>
        {
        }

        [Serializable]
        public class VcamActivatedEvent : UnityEvent<ICinemachineCamera, ICinemachineCamera>
        {
        }

        public bool m_ShowDebugText;
        public bool m_ShowCameraFrustum = true;
        public bool m_IgnoreTimeScale;
        public Transform m_WorldUpOverride;
        public UpdateMethod m_UpdateMethod = UpdateMethod.SmartUpdate;
        public BrainUpdateMethod m_BlendUpdateMethod = BrainUpdateMethod.LateUpdate;
        public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, 2f);
        public CinemachineBlenderSettings m_CustomBlends;
        public BrainEvent m_CameraCutEvent = new BrainEvent();
        public VcamActivatedEvent m_CameraActivatedEvent = new VcamActivatedEvent();

        private ICinemachineCamera activeCamera;

        /// <summary>The enabled virtual camera of highest priority.</summary>
        public ICinemachineCamera ActiveVirtualCamera
        {
            get
            {
                // Every enabled camera is a candidate here, whatever its layer. Cinemachine skips
                // cameras on layers that the brain's Camera does not render.
                List<CinemachineVirtualCameraBase> sorted = CinemachineCore.Instance.SortedCameras();
                foreach (CinemachineVirtualCameraBase vcam in sorted)
                {
                    if (vcam.isActiveAndEnabled)
                    {
                        return vcam;
                    }
                }
                return null;
            }
        }

        public bool IsBlending => false;

        public CinemachineBlend ActiveBlend
        {
            get => null;
            // Setting a blend does nothing here, and the getter always gives null. In Cinemachine
            // the brain reports the blend in progress and accepts an override.
            set
            {
            }
        }

        public CameraState CurrentCameraState { get; private set; } = CameraState.Default;

        public Vector3 DefaultWorldUp => m_WorldUpOverride != null ? m_WorldUpOverride.up : Vector3.up;

        public bool IsLive(ICinemachineCamera vcam, bool dominantChildOnly = false)
        {
            return vcam != null && ReferenceEquals(ActiveVirtualCamera, vcam);
        }

        protected virtual void OnEnable()
        {
            CinemachineCore.Instance.AddActiveBrain(this);
        }

        protected virtual void OnDisable()
        {
            CinemachineCore.Instance.RemoveActiveBrain(this);
        }

        private void LateUpdate()
        {
            // The FixedUpdate mode also updates here in LateUpdate, unlike Cinemachine, which
            // moves that mode's updates to the fixed time step.
            if (m_UpdateMethod != UpdateMethod.ManualUpdate)
            {
                ManualUpdate();
            }
        }

        /// <summary>Picks the live camera, raises the activation events on a change and moves to its state.</summary>
        public void ManualUpdate()
        {
            ICinemachineCamera live = ActiveVirtualCamera;
            float deltaTime = m_IgnoreTimeScale ? Time.unscaledDeltaTime : CinemachineCore.DeltaTime;
            if (!ReferenceEquals(live, activeCamera))
            {
                ICinemachineCamera previous = activeCamera;
                activeCamera = live;
                if (live is CinemachineVirtualCameraBase incoming)
                {
                    incoming.OnTransitionFromCamera(previous, DefaultWorldUp, deltaTime);
                }
                m_CameraActivatedEvent.Invoke(live, previous);
                CinemachineCore.CameraActivatedEvent.Invoke(live, previous);
                m_CameraCutEvent.Invoke(this);
                CinemachineCore.CameraCutEvent.Invoke(this);
            }
            if (live is CinemachineVirtualCameraBase vcam)
            {
                vcam.InternalUpdateCameraState(DefaultWorldUp, deltaTime);
                CameraState state = vcam.State;
                CurrentCameraState = state;
                // Only the pose is applied here. The lens is not pushed to the Camera, unlike
                // Cinemachine, which also sets field of view and clip planes.
                transform.position = state.FinalPosition;
                transform.rotation = state.FinalOrientation;
            }
        }
    }

    /// <summary>Moves the camera by an offset after a chosen stage.</summary>
    public class CinemachineCameraOffset : CinemachineExtension
    {
        public Vector3 m_Offset = Vector3.zero;
        public CinemachineCore.Stage m_ApplyAfter = CinemachineCore.Stage.Aim;
        public bool m_PreserveComposition;

        protected override void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
            if (stage == m_ApplyAfter)
            {
                // m_PreserveComposition is ignored here. When it is set, Cinemachine re-aims after
                // the offset so the target keeps its place on screen.
                state.PositionCorrection += state.FinalOrientation * m_Offset;
            }
        }
    }

    /// <summary>Camera noise from a profile; the gains are kept, no noise is made.</summary>
    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public NoiseSettings m_NoiseProfile;
        public Vector3 m_PivotOffset = Vector3.zero;
        public float m_AmplitudeGain = 1f;
        public float m_FrequencyGain = 1f;

        public override CinemachineCore.Stage Stage => CinemachineCore.Stage.Noise;

        public override void MutateCameraState(ref CameraState curState, float deltaTime)
        {
        }

        public void ReSeed()
        {
        }
    }

    /// <summary>A third-person rig's settings; the camera keeps its own pose.</summary>
    public class Cinemachine3rdPersonFollow : CinemachineComponentBase
    {
        public Vector3 Damping = new Vector3(0.1f, 0.5f, 0.3f);
        public Vector3 ShoulderOffset = new Vector3(0.5f, -0.4f, 0f);
        public float VerticalArmLength = 0.4f;
        public float CameraSide = 1f;
        public float CameraDistance = 2f;
        public LayerMask CameraCollisionFilter;
        public string IgnoreTag = string.Empty;
        public float CameraRadius = 0.2f;
        public float DampingIntoCollision;
        public float DampingFromCollision = 2f;

        public override CinemachineCore.Stage Stage => CinemachineCore.Stage.Body;

        public override void MutateCameraState(ref CameraState curState, float deltaTime)
        {
        }
    }

    /// <summary>A follow offset's settings; the camera keeps its own pose.</summary>
    public class CinemachineTransposer : CinemachineComponentBase
    {
        public enum BindingMode
        {
            LockToTargetOnAssign,
            LockToTargetWithWorldUp,
            LockToTargetNoRoll,
            LockToTarget,
            WorldSpace,
            SimpleFollowWithWorldUp,
        }

        public BindingMode m_BindingMode = BindingMode.LockToTargetWithWorldUp;
        public Vector3 m_FollowOffset = new Vector3(0f, 0f, -10f);
        public float m_XDamping = 1f;
        public float m_YDamping = 1f;
        public float m_ZDamping = 1f;
        public float m_PitchDamping;
        public float m_YawDamping;
        public float m_RollDamping;

        public override CinemachineCore.Stage Stage => CinemachineCore.Stage.Body;

        public override void MutateCameraState(ref CameraState curState, float deltaTime)
        {
        }
    }

    /// <summary>A noise profile asset; kept as data.</summary>
    public class NoiseSettings : ScriptableObject
    {
        [Serializable]
        public struct NoiseParams
        {
            public float Frequency;
            public float Amplitude;
            public bool Constant;
        }

        [Serializable]
        public struct TransformNoiseParams
        {
            public NoiseParams X;
            public NoiseParams Y;
            public NoiseParams Z;
        }

        public TransformNoiseParams[] PositionNoise = new TransformNoiseParams[0];
        public TransformNoiseParams[] OrientationNoise = new TransformNoiseParams[0];
    }

    /// <summary>One impulse as raised by a source.</summary>
    public class CinemachineImpulseEvent
    {
        public float StartTime;
        public Vector3 Position;
        public Vector3 Velocity;
        public int ChannelMask;
    }

    /// <summary>The impulses raised so far; listeners read them.</summary>
    public class CinemachineImpulseManager
    {
        private static CinemachineImpulseManager instance;
        private readonly List<CinemachineImpulseEvent> events = new List<CinemachineImpulseEvent>();

        public static CinemachineImpulseManager Instance => instance ?? (instance = new CinemachineImpulseManager());

        public bool IgnoreTimeScale;

        public IReadOnlyList<CinemachineImpulseEvent> ActiveEvents => events;

        internal void Add(CinemachineImpulseEvent impulse)
        {
            // Events here never expire and stay until Clear, while Cinemachine drops each impulse
            // once its time is over.
            events.Add(impulse);
        }

        public void Clear()
        {
            events.Clear();
        }
    }

    /// <summary>The shape and reach of an impulse; kept as data.</summary>
    [Serializable]
    public class CinemachineImpulseDefinition
    {
        public int m_ImpulseChannel = 1;
        public float m_ImpulseDuration = 0.2f;
        public float m_DissipationDistance = 100f;
        public float m_PropagationSpeed = 343f;
    }

    /// <summary>Raises impulses that listeners may read; nothing shakes here.</summary>
    public class CinemachineImpulseSource : MonoBehaviour
    {
        public CinemachineImpulseDefinition m_ImpulseDefinition = new CinemachineImpulseDefinition();
        public Vector3 m_DefaultVelocity = Vector3.down;

        public void GenerateImpulseAtPositionWithVelocity(Vector3 position, Vector3 velocity)
        {
            CinemachineImpulseManager.Instance.Add(new CinemachineImpulseEvent
            {
                StartTime = Time.time,
                Position = position,
                Velocity = velocity,
                ChannelMask = m_ImpulseDefinition.m_ImpulseChannel,
            });
        }

        public void GenerateImpulseAt(Vector3 position, Vector3 velocity)
        {
            GenerateImpulseAtPositionWithVelocity(position, velocity);
        }

        public void GenerateImpulseWithVelocity(Vector3 velocity)
        {
            GenerateImpulseAtPositionWithVelocity(transform.position, velocity);
        }

        public void GenerateImpulseWithForce(float force)
        {
            GenerateImpulseAtPositionWithVelocity(transform.position, m_DefaultVelocity * force);
        }

        public void GenerateImpulse(Vector3 velocity)
        {
            GenerateImpulseWithVelocity(velocity);
        }

        public void GenerateImpulse(float force)
        {
            GenerateImpulseWithForce(force);
        }

        public void GenerateImpulse()
        {
            GenerateImpulseWithForce(1f);
        }
    }

    /// <summary>Reads impulses on its channels; the gain is kept, the camera is not moved.</summary>
    public class CinemachineImpulseListener : CinemachineExtension
    {
        public CinemachineCore.Stage m_ApplyAfter = CinemachineCore.Stage.Aim;
        public int m_ChannelMask = 1;
        public float m_Gain = 1f;
        public bool m_Use2DDistance;
        public bool m_UseCameraSpace = true;

        protected override void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
        }
    }
}

namespace Cinemachine.Utility
{
    /// <summary>Vector helpers.</summary>
    public static class UnityVectorExtensions
    {
        public const float Epsilon = 0.0001f;

        public static bool AlmostZero(this Vector3 v)
        {
            return v.sqrMagnitude < Epsilon * Epsilon;
        }

        public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal)
        {
            return vector - Vector3.Dot(vector, planeNormal) * planeNormal;
        }
    }
}

namespace Cinemachine.PostFX
{
    /// <summary>Post-processing settings a virtual camera carries; kept as data.</summary>
    public class CinemachineVolumeSettings : CinemachineExtension
    {
        public bool m_FocusTracking;
        public Transform m_FocusTarget;
        public float m_FocusOffset;

        protected override void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
        }
    }
}
