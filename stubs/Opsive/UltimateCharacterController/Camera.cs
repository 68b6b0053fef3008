// Stand-in for the Opsive camera (Opsive.UltimateCharacterController.Camera, FirstPersonController, ThirdPersonController): a camera controller and view types that keep their values; nothing is rendered.
namespace Opsive.UltimateCharacterController.Camera
{
    using System;
    using System.Collections.Generic;
    using Opsive.UltimateCharacterController.Camera.ViewTypes;
    using UnityEngine;

    /// <summary>
    /// Aims the camera at targets for the character (plain: keeps its target).
    /// </summary>
    public class AimAssist : MonoBehaviour
    {
        public Transform Target { get; set; }
        public bool HasTarget() { return Target != null; }
    }

    /// <summary>
    /// The character's camera: the attached character, the view types and the active one.
    /// </summary>
    public class CameraController : MonoBehaviour
    {
        [SerializeField] protected ViewType[] m_ViewTypes = new ViewType[0];
        [SerializeField] protected GameObject m_Character;

        public AimAssist m_AimAssist;
        public MonoBehaviour m_CharacterAimAssist;
        public bool m_ExternalCameraInput;

        private int m_ActiveViewTypeIndex;
        private float m_MouseSensitivityMultiplier = 1f;
        private readonly Dictionary<int, Vector3> m_Shakes = new Dictionary<int, Vector3>();

        public GameObject Character { get => m_Character; set => SetCharacter(value); }
        public ViewType[] ViewTypes { get => m_ViewTypes; set => m_ViewTypes = value ?? new ViewType[0]; }
        public ViewType ActiveViewType => m_ActiveViewTypeIndex >= 0 && m_ActiveViewTypeIndex < m_ViewTypes.Length ? m_ViewTypes[m_ActiveViewTypeIndex] : null;
        public UnityEngine.Camera Camera { get; set; }
        public bool Transitioning { get; set; }
        public Vector3 ThirdPersonCrosshairsLocation { get; set; }
        /// <summary>
        /// The look input of the last frame (yaw, pitch), as the camera read it.
        /// </summary>
        public Vector2 RotationDelta { get; set; }
        public float MouseSensitivityMultiplier => m_MouseSensitivityMultiplier;
        public IReadOnlyDictionary<int, Vector3> Shakes => m_Shakes;

        public virtual void Awake()
        {
            if (Camera == null)
            {
                Camera = GetComponent<UnityEngine.Camera>();
            }
            foreach (var viewType in m_ViewTypes)
            {
                viewType?.Initialize(this);
            }
        }

        public virtual void SetCharacter(GameObject character)
        {
            m_Character = character;
            if (character != null)
            {
                foreach (var viewType in m_ViewTypes)
                {
                    viewType?.AttachCharacter(character);
                }
            }
        }

        /// <summary>
        /// The view type of the type, if the controller has one.
        /// </summary>
        public ViewType GetCameraView(Type viewType)
        {
            foreach (var view in m_ViewTypes)
            {
                if (view != null && viewType.IsInstanceOfType(view))
                {
                    return view;
                }
            }
            return null;
        }

        public T GetViewType<T>() where T : ViewType
        {
            return GetCameraView(typeof(T)) as T;
        }

        public void SetViewType(Type viewType)
        {
            for (int i = 0; i < m_ViewTypes.Length; ++i)
            {
                if (m_ViewTypes[i] != null && viewType.IsInstanceOfType(m_ViewTypes[i]))
                {
                    m_ActiveViewTypeIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Binds the camera to the view type at the index.
        /// </summary>
        public void BindCamera(int viewTypeIndex)
        {
            if (viewTypeIndex >= 0 && viewTypeIndex < m_ViewTypes.Length)
            {
                m_ActiveViewTypeIndex = viewTypeIndex;
            }
        }

        public void SetMouseSensitivityTemporary(float multiplier, bool immediate, bool endInteraction = true)
        {
            m_MouseSensitivityMultiplier = multiplier;
        }

        /// <summary>
        /// Records a shake under its id (nothing moves: there is no renderer).
        /// </summary>
        public void StartShake(int id, float attenuation, Vector3 amplitude)
        {
            m_Shakes[id] = amplitude * attenuation;
        }

        public void StopShake(int id)
        {
            m_Shakes.Remove(id);
        }

        private static readonly Dictionary<string, Vector3> s_NamedShakes = new Dictionary<string, Vector3>();

        /// <summary>
        /// The shakes started by name for every camera, with their attenuated amplitude.
        /// </summary>
        public static IReadOnlyDictionary<string, Vector3> NamedShakes => s_NamedShakes;

        /// <summary>
        /// Records a shake under its name for every camera (nothing moves: there is no renderer).
        /// </summary>
        public static void StartShake(string id, float attenuation, Vector3 amplitude)
        {
            s_NamedShakes[id] = amplitude * attenuation;
        }

        /// <summary>
        /// How far the camera is from the character it follows; 0 without one.
        /// </summary>
        public float TrackDistance => m_Character != null ? Vector3.Distance(transform.position, m_Character.transform.position) : 0f;
    }
}

namespace Opsive.UltimateCharacterController.Camera.ViewTypes
{
    using System;
    using Opsive.UltimateCharacterController.Character;
    using UnityEngine;

    /// <summary>
    /// The movement type that a view type is made for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RecommendedMovementTypeAttribute : Attribute
    {
        public RecommendedMovementTypeAttribute(Type type) { Type = type; }
        public Type Type { get; }
    }

    /// <summary>
    /// The rotation a camera shake starts from.
    /// </summary>
    public class ViewTypeShake
    {
        public Vector3 OriginalRotation { get; set; }
    }

    /// <summary>
    /// How the camera follows the character. Plain: keeps its pitch and yaw and follows the character's transform.
    /// </summary>
    [Serializable]
    public abstract class ViewType
    {
        protected CameraController m_CameraController;
        protected GameObject m_Character;
        protected Transform m_CharacterTransform;
        protected UltimateCharacterLocomotion m_CharacterLocomotion;
        protected Quaternion m_CharacterRotation = Quaternion.identity;
        protected float m_Pitch;
        protected float m_Yaw;
        protected Vector2 m_PitchLimit = new Vector2(-90f, 90f);
        protected ViewTypeShake m_Shake;

        public CameraController CameraController => m_CameraController;
        public UltimateCharacterLocomotion CharacterLocomotion => m_CharacterLocomotion;
        public virtual float Pitch => m_Pitch;
        public virtual float Yaw => m_Yaw;
        public virtual Transform Transform => m_CameraController != null ? m_CameraController.transform : null;
        public virtual GameObject GameObject => m_CameraController != null ? m_CameraController.gameObject : null;
        public virtual Transform CharacterTransform => m_CharacterTransform;
        public virtual Rigidbody CharacterRigidbody => m_CharacterLocomotion != null ? m_CharacterLocomotion.Rigidbody : null;
        public virtual Vector3 CharacterPosition => m_CharacterTransform != null ? m_CharacterTransform.position : Vector3.zero;
        public virtual Quaternion CharacterRotation => m_CharacterTransform != null ? m_CharacterTransform.rotation : Quaternion.identity;
        public virtual Vector3 CharacterAnchorPosition => CharacterPosition;
        public virtual Quaternion CharacterAnchorRotation => CharacterRotation;

        public virtual void Initialize(CameraController cameraController)
        {
            m_CameraController = cameraController;
        }

        public virtual void AttachCharacter(GameObject character)
        {
            m_Character = character;
            m_CharacterTransform = character != null ? character.transform : null;
            m_CharacterLocomotion = character != null ? character.GetComponent<UltimateCharacterLocomotion>() : null;
            m_CharacterRotation = CharacterRotation;
        }

        public virtual void OnDestroy()
        {
        }

        public void SetPitchLimit(Vector2 limit)
        {
            m_PitchLimit = limit;
            m_Pitch = Mathf.Clamp(m_Pitch, limit.x, limit.y);
        }

        /// <summary>
        /// Turns the view by the input and hands back the camera rotation.
        /// </summary>
        public virtual Quaternion Rotate(float horizontalMovement, float verticalMovement, bool immediatePosition)
        {
            m_Yaw += horizontalMovement;
            m_Pitch = Mathf.Clamp(m_Pitch - verticalMovement, m_PitchLimit.x, m_PitchLimit.y);
            return CharacterRotation * Quaternion.Euler(m_Pitch, m_Yaw, 0f);
        }

        /// <summary>
        /// The camera position for the frame: the character's anchor.
        /// </summary>
        public virtual Vector3 Move(bool immediateUpdate)
        {
            return CharacterAnchorPosition;
        }

        public virtual Vector3 LookDirection(Vector3 lookPosition, bool characterLookDirection, int layerMask, bool includeRecoil, bool includeMovementSpread)
        {
            var origin = Transform != null ? Transform.position : CharacterPosition;
            var direction = lookPosition - origin;
            return direction.sqrMagnitude > 0f ? direction.normalized : (Transform != null ? Transform.forward : Vector3.forward);
        }
    }

    /// <summary>
    /// A first person view.
    /// </summary>
    public abstract class FirstPersonView : ViewType
    {
        /// <summary>
        /// The transform the view stays bound to, when set.
        /// </summary>
        public Transform BoundTransform { get; set; }
    }

    /// <summary>
    /// A third person view.
    /// </summary>
    public abstract class ThirdPerson : ViewType
    {
    }
}

namespace Opsive.UltimateCharacterController.Camera.Controllers
{
    /// <summary>
    /// Reads the camera's look input.
    /// </summary>
    public class CameraControllerHandler : UnityEngine.MonoBehaviour
    {
    }
}

namespace Opsive.UltimateCharacterController.FirstPersonController.Character
{
    using UnityEngine;

    /// <summary>
    /// The first person arms and items that follow the camera.
    /// </summary>
    public class FirstPersonObjects : MonoBehaviour
    {
        [SerializeField] protected Vector2 m_PitchBounds = new Vector2(-90f, 90f);
        [SerializeField] protected Vector3 m_AnchorOffset;

        public Vector2 PitchBounds { get => m_PitchBounds; set => m_PitchBounds = value; }
        public Vector3 AnchorOffset { get => m_AnchorOffset; set => m_AnchorOffset = value; }
        public Vector3 HeadBobbingOffset { get; private set; }
        public GameObject Character { get; set; }

        /// <summary>
        /// Keeps the bobbing offset (zero when reset).
        /// </summary>
        public void ApplyHeadBobbing(Vector3 offset, bool reset)
        {
            HeadBobbingOffset = reset ? Vector3.zero : offset;
        }
    }
}

namespace Opsive.UltimateCharacterController.FirstPersonController.Character.MovementTypes
{
    using Opsive.UltimateCharacterController.Character.MovementTypes;

    /// <summary>
    /// The first person combat movement type.
    /// </summary>
    public class Combat : MovementType
    {
    }
}

namespace Opsive.UltimateCharacterController.FirstPersonController.Character.Abilities
{
    using Opsive.UltimateCharacterController.Character.Abilities;

    /// <summary>
    /// Looks around without turning the character.
    /// </summary>
    public class FreeLook : Ability
    {
        public override bool IsConcurrent => true;
    }
}

namespace Opsive.UltimateCharacterController.FirstPersonController.Camera
{
    using UnityEngine;

    /// <summary>
    /// Places the first person objects under the camera.
    /// </summary>
    public class FirstPersonObjectsPlacer : MonoBehaviour
    {
    }
}

namespace Opsive.UltimateCharacterController.FirstPersonController.Camera.ViewTypes
{
    using Opsive.UltimateCharacterController.Camera.ViewTypes;
    using Opsive.UltimateCharacterController.FirstPersonController.Character;
    using UnityEngine;

    /// <summary>
    /// The first person base view: follows the first person objects.
    /// </summary>
    public abstract class FirstPerson : FirstPersonView
    {
        protected FirstPersonObjects m_FirstPersonObjects;
        protected Transform m_FirstPersonCameraTransform;
        protected float m_VerticalCameraOffset;
        protected float m_HorizontalCameraOffset;

        public FirstPersonObjects FirstPersonObjects => m_FirstPersonObjects;
        public virtual Transform FirstPersonCameraTransform => m_FirstPersonCameraTransform != null ? m_FirstPersonCameraTransform : Transform;

        public override void AttachCharacter(GameObject character)
        {
            base.AttachCharacter(character);
            m_FirstPersonObjects = character != null ? character.GetComponentInChildren<FirstPersonObjects>() : null;
            if (m_FirstPersonObjects != null)
            {
                m_FirstPersonObjects.Character = character;
            }
        }

        /// <summary>
        /// Called when the animator that the view anchors to has moved.
        /// </summary>
        public virtual void TriggerUpdateAnchor(Animator animator)
        {
        }
    }

    /// <summary>
    /// The first person combat view.
    /// </summary>
    [RecommendedMovementType(typeof(Opsive.UltimateCharacterController.FirstPersonController.Character.MovementTypes.Combat))]
    public class Combat : FirstPerson
    {
        protected bool m_IsAttached;
        protected int m_IsAttachedFrame;
        protected bool m_KeepAttachedState;
        protected bool m_TriggerOnTopDownReslease;
        protected bool m_ControllingCamera;
        protected Quaternion detachedCameraRotation = Quaternion.identity;
        protected Vector3 detachedCameraPosition;

        /// <summary>
        /// Whether the pitch is taken relative to the moving platform the character stands on.
        /// </summary>
        protected bool RotatedPitchOnPlatform { get; set; }

        /// <summary>
        /// Attaches the camera to the character, remembering the frame it happened in.
        /// </summary>
        public virtual void Attach()
        {
            m_IsAttached = true;
            m_IsAttachedFrame = Time.frameCount;
        }

        public virtual void Detach()
        {
            m_IsAttached = false;
        }

        /// <summary>
        /// The anchor follows the first person objects, so it is updated while there are some.
        /// </summary>
        protected virtual bool ShouldUpdateAnchor()
        {
            return m_FirstPersonObjects != null;
        }

        /// <summary>
        /// The view's own anchor update; the stand-in has no animation, so it places nothing.
        /// </summary>
        protected virtual void TriggerUpdateAnchorInternal(Animator animator)
        {
        }
    }
}

namespace Opsive.UltimateCharacterController.ThirdPersonController.Character
{
    using UnityEngine;

    /// <summary>
    /// Switches the character between first and third person.
    /// </summary>
    public class PerspectiveMonitor : MonoBehaviour
    {
        public bool FirstPerson { get; set; }

        /// <summary>
        /// Raised when the switch to first person starts (true) or to third person (false).
        /// </summary>
        public event System.Action<bool> AnimationStarted;

        /// <summary>
        /// Raised when the switch has finished.
        /// </summary>
        public event System.Action AnimationCompleted;

        /// <summary>
        /// Switches the perspective and raises the events.
        /// </summary>
        public void SetFirstPerson(bool firstPerson)
        {
            FirstPerson = firstPerson;
            AnimationStarted?.Invoke(firstPerson);
            AnimationCompleted?.Invoke();
        }
    }

    /// <summary>
    /// The third person character.
    /// </summary>
    public class UltimateCharacterLocomotion : Opsive.UltimateCharacterController.Character.UltimateCharacterLocomotion
    {
    }
}

namespace Opsive.UltimateCharacterController.ThirdPersonController.Character.MovementTypes
{
    using Opsive.UltimateCharacterController.Character.MovementTypes;

    /// <summary>
    /// The third person combat movement type.
    /// </summary>
    public class Combat : MovementType
    {
    }
}
