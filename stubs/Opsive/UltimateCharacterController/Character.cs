// Stand-in for the Opsive character (Opsive.UltimateCharacterController.Character): a plain character that keeps its position, rotation, velocity and abilities; no character physics is solved.
namespace Opsive.UltimateCharacterController.Character
{
    using System;
    using System.Collections.Generic;
    using Opsive.Shared.Events;
    using EventHandler = Opsive.Shared.Events.EventHandler;
    using Opsive.Shared.StateSystem;
    using Opsive.UltimateCharacterController.Character.Abilities;
    using Opsive.UltimateCharacterController.Character.MovementTypes;
    using UnityEngine;

    /// <summary>
    /// The source of the character's look direction (the camera, or an AI or network look source).
    /// </summary>
    public interface ILookSource
    {
        GameObject GameObject { get; }
        GameObject Object { get; }
        Transform Transform { get; }
        float LookDirectionDistance { get; }
        float Pitch { get; }
        Vector3 LookPosition(bool characterLookPosition);
        void LookPosition(Vector3 lookPosition);
        Vector3 LookDirection(bool characterLookDirection);
        Vector3 LookDirection(Vector3 lookPosition, bool characterLookDirection, int layerMask, bool includeRecoil, bool includeMovementSpread);
        Vector3 LookDirection(Vector3 lookPosition, bool characterLookDirection, int layerMask, bool includeRecoil, bool includeMovementSpread, bool includeRaycast, QueryTriggerInteraction triggerInteraction);
    }

    /// <summary>
    /// A look source on the character itself, turned by <see cref="Pitch"/> and <see cref="Yaw"/>.
    /// </summary>
    public class LocalLookSource : MonoBehaviour, ILookSource
    {
        [SerializeField] protected float m_LookDirectionDistance = 100f;
        protected Vector3 m_LookPosition;
        protected bool m_HasLookPosition;

        public float Pitch { get; set; }
        public float Yaw { get; set; }
        public GameObject GameObject => gameObject;
        public GameObject Object => gameObject;
        public Transform Transform => transform;
        public float LookDirectionDistance => m_LookDirectionDistance;

        public virtual Vector3 LookPosition(bool characterLookPosition)
        {
            return m_HasLookPosition ? m_LookPosition : transform.position + LookDirection(characterLookPosition) * m_LookDirectionDistance;
        }

        public virtual void LookPosition(Vector3 lookPosition)
        {
            m_LookPosition = lookPosition;
            m_HasLookPosition = true;
        }

        public virtual Vector3 LookDirection(bool characterLookDirection)
        {
            return transform.rotation * Quaternion.Euler(Pitch, Yaw, 0f) * Vector3.forward;
        }

        public virtual Vector3 LookDirection(Vector3 lookPosition, bool characterLookDirection, int layerMask, bool includeRecoil, bool includeMovementSpread)
        {
            var direction = lookPosition - transform.position;
            return direction.sqrMagnitude > 0f ? direction.normalized : LookDirection(characterLookDirection);
        }

        public virtual Vector3 LookDirection(Vector3 lookPosition, bool characterLookDirection, int layerMask, bool includeRecoil, bool includeMovementSpread, bool includeRaycast, QueryTriggerInteraction triggerInteraction)
        {
            return LookDirection(lookPosition, characterLookDirection, layerMask, includeRecoil, includeMovementSpread);
        }
    }

    /// <summary>
    /// Animator parameter ids the character code sets.
    /// </summary>
    public class AnimatorHashID
    {
        public int HorizontalMovement = Animator.StringToHash("HorizontalMovement");
        public int ForwardMovement = Animator.StringToHash("ForwardMovement");
        public int Speed = Animator.StringToHash("Speed");
        public int SpeedChange = Animator.StringToHash("SpeedChange");
        public int Height = Animator.StringToHash("Height");
        public int Moving = Animator.StringToHash("Moving");
        public int AbilityIndex = Animator.StringToHash("AbilityIndex");
        public int AbilityIntData = Animator.StringToHash("AbilityIntData");
        public int AbilityFloatData = Animator.StringToHash("AbilityFloatData");
    }

    /// <summary>
    /// Moves the character. Plain: the position and rotation are what was set or moved to; velocity, gravity
    /// direction and the moving platform are kept as set; forces add up to the velocity.
    /// </summary>
    public class CharacterLocomotion : StateBehavior
    {
        /// <summary>The ability that started last and still runs; null when none runs (the project's jetpack extension of the locomotion).</summary>
        public Ability currentAbility { get; protected set; }

        /// <summary>The character's jetpack ability, kept as set; its start and stop raise the jetpack events.</summary>
        public Ability jetpackAbility { get; set; }

        /// <summary>Raised when the jetpack ability starts.</summary>
        public event Action EventJetpackActivated;

        /// <summary>Raised when the jetpack ability stops.</summary>
        public event Action EventJetpackDeactivated;

        /// <summary>Notes a started ability as the current one; the jetpack ability raises its activated event.</summary>
        protected void NoteAbilityStarted(Ability ability)
        {
            currentAbility = ability;
            if (ability != null && ability == jetpackAbility)
            {
                EventJetpackActivated?.Invoke();
            }
        }

        /// <summary>Clears a stopped ability from the current one; the jetpack ability raises its deactivated event.</summary>
        protected void NoteAbilityStopped(Ability ability)
        {
            if (currentAbility == ability)
            {
                currentAbility = null;
            }
            if (ability != null && ability == jetpackAbility)
            {
                EventJetpackDeactivated?.Invoke();
            }
        }

        [SerializeField] protected float m_TimeScale = 1f;
        [SerializeField] protected float m_Height = 2f;
        [SerializeField] protected float m_Radius = 0.4f;
        [SerializeField] protected float m_Mass = 100f;
        [SerializeField] protected bool m_UseGravity = true;
        [SerializeField] protected Vector3 m_GravityDirection = new Vector3(0f, -1f, 0f);
        [SerializeField] protected float m_GravityMagnitude = 9.81f;
        [SerializeField] protected Vector3 m_MotorPivotOffset;
        [SerializeField] protected LayerMask m_ImmunityLayers;

        protected GameObject m_GameObject;
        protected Transform m_Transform;
        protected Rigidbody m_Rigidbody;
        protected GameObject[] m_ColliderGameObjects = new GameObject[0];
        protected Collider[] m_Colliders = new Collider[0];
        protected Vector3 m_Velocity;
        protected Vector3 m_Up = Vector3.up;
        protected Transform m_Platform;
        protected bool m_Grounded = true;
        protected Vector2 m_InputVector;
        protected float m_MovementMultiplier = 1f;
        protected int updateCounter;
        protected float processedCharacterDeltaTime;
        protected Action<RaycastHit> onCharacterCollide = delegate { };
        private readonly List<Vector3> m_PendingForces = new List<Vector3>();

        public float TimeScale { get => m_TimeScale; set => m_TimeScale = value; }
        public float Height { get => m_Height; set => m_Height = value; }
        public float Radius { get => m_Radius; set => m_Radius = value; }
        public float Mass { get => m_Mass; set => m_Mass = value; }
        public float Scale { get; set; } = 1f;
        public bool UseGravity { get => m_UseGravity; set => m_UseGravity = value; }
        public bool EnableGravity { get => m_UseGravity; set => m_UseGravity = value; }
        public Vector3 GravityDirection { get => m_GravityDirection; set => m_GravityDirection = value; }
        public Vector3 ActiveGravityDirection { get => m_GravityDirection; set => m_GravityDirection = value; }
        public float GravityMagnitude { get => m_GravityMagnitude; set => m_GravityMagnitude = value; }
        public Vector3 MotorPivotOffset { get => m_MotorPivotOffset; set => m_MotorPivotOffset = value; }
        public LayerMask ImmunityLayers { get => m_ImmunityLayers; set => m_ImmunityLayers = value; }
        public Vector3 Velocity { get => m_Velocity; set => m_Velocity = value; }
        public virtual Vector3 WorldSpaceVelocity => m_Velocity;
        public Vector3 WorldSpaceMoveDirection { get; set; }
        public Vector3 PrevPosition { get; set; }
        public Quaternion TargetRotation { get; set; } = Quaternion.identity;
        public Vector3 RotationNormal { get; set; } = Vector3.up;
        public Vector3 LocalLocationUp { get; set; } = Vector3.up;
        public bool Grounded { get => m_Grounded; set => m_Grounded = value; }
        public bool IsGrounded() { return m_Grounded; }
        public bool IsInSpace { get; set; }
        public bool SlopedGroundAlignment { get; set; }
        public bool ForceRootMotionPosition { get; set; }
        public bool ForceRootMotionRotation { get; set; }
        public bool ForceRootMotion { get => ForceRootMotionPosition; set { ForceRootMotionPosition = value; ForceRootMotionRotation = value; } }
        public Transform Platform => m_Platform;
        public Vector2 InputVector => m_InputVector;
        public float HorizontalMovement => m_InputVector.x;
        public float ForwardMovement => m_InputVector.y;
        public float MovementMultiplier => m_MovementMultiplier;
        public virtual bool UseCustomPhysicsScene => false;
        public virtual PhysicsScene CollisionPhysicsScene => default;
        public virtual Rigidbody Rigidbody => m_Rigidbody;
        public virtual Transform Transform => m_Transform != null ? m_Transform : transform;
        public virtual GameObject[] ColliderGameObjects => m_ColliderGameObjects;
        public virtual Collider[] ActiveColliders => m_Colliders;
        public virtual bool RunCoreSimulation => true;

        /// <summary>
        /// The character's up direction; opposite to the gravity direction unless set.
        /// </summary>
        public virtual Vector3 Up { get => m_Up; set => m_Up = value; }

        public override void Awake()
        {
            base.Awake();
            m_GameObject = gameObject;
            m_Transform = transform;
            m_Rigidbody = GetComponent<Rigidbody>();
            m_Colliders = GetComponentsInChildren<Collider>() ?? new Collider[0];
            PrevPosition = transform.position;
        }

        public virtual void Start()
        {
        }

        public virtual void OnEnable()
        {
            OnEnableInternal();
        }

        public virtual void OnEnableInternal()
        {
        }

        public virtual void OnDisable()
        {
        }

        public virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Moves the character by its input for this frame.
        /// </summary>
        public virtual void Move(float horizontalMovement, float forwardMovement, float deltaYawRotation)
        {
            m_InputVector = new Vector2(horizontalMovement, forwardMovement);
            if (deltaYawRotation != 0f)
            {
                SetRotation(Transform.rotation * Quaternion.Euler(0f, deltaYawRotation, 0f));
            }
            PreMove();
            UpdateCharacter();
            ApplyPosition();
        }

        public Vector3 Position => Transform.position;
        public Quaternion Rotation => Transform.rotation;

        /// <summary>
        /// Moves the character to the position and rotation at once.
        /// </summary>
        public virtual void Teleport(Vector3 position, Quaternion rotation, bool snapAnimator)
        {
            SetPositionAndRotation(position, rotation, snapAnimator, false, true);
        }

        public virtual void PreMove()
        {
            processedCharacterDeltaTime = Time.deltaTime;
        }

        /// <summary>
        /// Turns the queued forces into velocity.
        /// </summary>
        public virtual void UpdateCharacter()
        {
            foreach (var force in m_PendingForces)
            {
                m_Velocity += force;
            }
            m_PendingForces.Clear();
        }

        /// <summary>
        /// Moves the transform by the velocity over the frame.
        /// </summary>
        public virtual void ApplyPosition()
        {
            // Gravity is never added to the velocity here. UseGravity, GravityDirection and
            // GravityMagnitude are only stored. The Opsive locomotion pulls the character along
            // its gravity direction while gravity is on.
            if (m_Velocity.sqrMagnitude > 0f)
            {
                PrevPosition = Transform.position;
                Transform.position = Transform.position + m_Velocity * (Time.deltaTime * m_TimeScale);
            }
        }

        public virtual void AddForce(Vector3 force, int frames = 1, bool scaleByMass = true)
        {
            // The frames argument is ignored here, and the whole force goes into velocity on the
            // next UpdateCharacter call. The Opsive locomotion spreads a force over the given
            // number of frames.
            m_PendingForces.Add(scaleByMass && m_Mass > 0f ? force / m_Mass : force);
        }

        public virtual void SetPosition(Vector3 position)
        {
            PrevPosition = position;
            Transform.position = position;
        }

        public virtual void SetRotation(Quaternion rotation)
        {
            Transform.rotation = rotation;
            TargetRotation = rotation;
        }

        public virtual void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            SetPositionAndRotation(position, rotation, true, true, true);
        }

        public virtual void SetPositionAndRotation(Vector3 position, Quaternion rotation, bool snapAnimator, bool stopAllAbilities, bool sendOverNetwork)
        {
            // The snapAnimator, stopAllAbilities and sendOverNetwork flags are ignored in this
            // stub: no ability is stopped and no animator snap is sent. The Opsive locomotion
            // stops the active abilities and snaps the animator when those flags ask for it.
            SetPosition(position);
            SetRotation(rotation);
        }

        /// <summary>
        /// Sets the platform the character moves with; true if it changed.
        /// </summary>
        public virtual bool SetMovingPlatform(Transform platform, bool platformOverride = true)
        {
            if (m_Platform == platform)
            {
                return false;
            }
            m_Platform = platform;
            return true;
        }

        /// <summary>
        /// Sets the grounded state; true if it changed. The change is sent as the "OnCharacterGrounded" event.
        /// </summary>
        public virtual bool UpdateGroundState(bool grounded, bool sendEvents)
        {
            if (m_Grounded == grounded)
            {
                return false;
            }
            m_Grounded = grounded;
            if (sendEvents)
            {
                EventHandler.ExecuteEvent(gameObject, "OnCharacterGrounded", grounded);
            }
            return true;
        }

        /// <summary>
        /// Switches gravity on or off for the zone the character is in.
        /// </summary>
        public virtual void ChangeGravityZoneGravity(bool isOn)
        {
            m_UseGravity = isOn;
        }

        public void SetInputVector(Vector2 inputVector)
        {
            m_InputVector = inputVector;
        }

        public void SetInputVector(Vector2 inputVector, bool resetMovement, bool resetRotation)
        {
            m_InputVector = inputVector;
            if (resetMovement)
            {
                m_Velocity = Vector3.zero;
            }
        }

        /// <summary>
        /// Moves the character to a position set from outside (a network or an ability), with its velocity.
        /// </summary>
        public void SetExternalPosition(Vector3 position, float deltaTime)
        {
            if (deltaTime > 0f)
            {
                m_Velocity = (position - Transform.position) / deltaTime;
            }
            SetPosition(position);
        }

        public bool TrySetMovementMultiplier(float multiplier)
        {
            m_MovementMultiplier = multiplier;
            return true;
        }

        public virtual void FixedUpdate()
        {
        }
    }

    /// <summary>
    /// The character with abilities and movement types. Abilities start and stop through
    /// <see cref="TryStartAbility(Ability)"/> and <see cref="TryStopAbility(Ability, bool)"/>, and active
    /// abilities are updated each frame.
    /// </summary>
    public class UltimateCharacterLocomotion : CharacterLocomotion
    {
        public const int MAX_ABILITY_COUNT = 64;

        [SerializeField] protected Ability[] m_Abilities = new Ability[0];
        [SerializeField] protected Ability[] m_ItemAbilities = new Ability[0];
        [SerializeField] protected MovementType[] m_MovementTypes = new MovementType[0];
        [SerializeField] protected string m_MovementTypeFullName;

        private readonly List<Ability> m_ActiveAbilities = new List<Ability>();
        private readonly bool[] m_AbilityStarts = new bool[MAX_ABILITY_COUNT];
        private readonly object[] m_AbilityStartActivators = new object[MAX_ABILITY_COUNT];
        private bool m_Initialized;
        private ILookSource m_LookSource;
        private MovementType m_ActiveMovementType;
        private bool m_Alive = true;
        private int m_LastAbilityUpdateFrame = -1;

        /// <summary>The character's stance as the project's own extension of the locomotion sets it; kept as set.</summary>
        public EMovingStateType MovingState { get; set; } = EMovingStateType.Standing;

        public Ability[] Abilities { get => m_Abilities; set { m_Abilities = value ?? new Ability[0]; InitializeAbilities(); } }
        public Ability[] ItemAbilities { get => m_ItemAbilities; set => m_ItemAbilities = value ?? new Ability[0]; }
        public Ability[] ActiveAbilities => m_ActiveAbilities.ToArray();
        public int ActiveAbilityCount => m_ActiveAbilities.Count;
        public MovementType[] MovementTypes { get => m_MovementTypes; set => m_MovementTypes = value ?? new MovementType[0]; }
        public MovementType ActiveMovementType => m_ActiveMovementType;
        public string MovementTypeFullName => m_ActiveMovementType != null ? m_ActiveMovementType.GetType().FullName : m_MovementTypeFullName;
        public bool[] AbilityStarts => m_AbilityStarts;
        public object[] AbilityStartActivators => m_AbilityStartActivators;
        public bool EnableActiveStartAbility { get; set; }
        public bool Moving => InputVector.sqrMagnitude > 0f || Velocity.sqrMagnitude > 0f;
        public bool Alive => m_Alive;
        public AnimatorHashID HashID { get; } = new AnimatorHashID();
        public string SelectedInputActionName { get; set; }
        public object EventDispatcher { get; set; }
        public float FootDistance { get; set; }
        public bool DeviceInputActionMapsForwarded { get; set; }
        public bool IsMovementEnabled { get; private set; } = true;
        public bool UseEvaAccleration { get; set; }
        public bool IsVehicleAbility { get; set; }
        public Vector3 rotationNormalPrev;
        public Vector3 sumeOfAllRots;
        public Vector3 transrRotationNormalCloneGlobal = Vector3.up;
        public float transRotationRate = 0.1f;

        public ILookSource LookSource
        {
            get => m_LookSource;
            set
            {
                m_LookSource = value;
                EventHandler.ExecuteEvent<ILookSource>(gameObject, "OnCharacterAttachLookSource", value);
            }
        }

        /// <summary>
        /// Turns the character to the rotation at once (no animator here to blend).
        /// </summary>
        public void RotateTowards(Quaternion rotation, bool animatorRotation = false, bool immediateRelativeToZero = false)
        {
            SetRotation(rotation);
        }

        /// <summary>
        /// Turns the character to face the direction along its up axis; a zero direction keeps it.
        /// </summary>
        public void LookForward(Vector3 direction, bool immediate = false)
        {
            var flat = Vector3.ProjectOnPlane(direction, Transform.up);
            if (flat.sqrMagnitude > 0f)
            {
                SetRotation(Quaternion.LookRotation(flat, Transform.up));
            }
        }

        public override void Awake()
        {
            base.Awake();
            InitializeAbilities();
            if (m_ActiveMovementType == null && m_MovementTypes.Length > 0)
            {
                SetMovementType(m_MovementTypes[0].GetType());
            }
            EventHandler.RegisterEvent<Vector3, Vector3, GameObject>(gameObject, "OnDeath", OnDeath);
            EventHandler.RegisterEvent(gameObject, "OnRespawn", OnRespawn);
        }

        private void OnDeath(Vector3 position, Vector3 force, GameObject attacker)
        {
            m_Alive = false;
            foreach (var ability in m_ActiveAbilities.ToArray())
            {
                if (!ability.CanStayActivatedOnDeath)
                {
                    TryStopAbility(ability, true);
                }
            }
        }

        private void OnRespawn()
        {
            m_Alive = true;
        }

        public override void Start()
        {
            base.Start();
            foreach (var ability in m_Abilities)
            {
                ability.Start();
            }
            foreach (var ability in m_Abilities)
            {
                if (ability.Enabled && ability.StartType == Ability.AbilityStartType.Automatic && !ability.IsActive)
                {
                    TryStartAbility(ability);
                }
            }
        }

        private void InitializeAbilities()
        {
            if (m_GameObject == null)
            {
                return;
            }
            for (int i = 0; i < m_Abilities.Length; ++i)
            {
                if (m_Abilities[i] != null && m_Abilities[i].CharacterLocomotion != this)
                {
                    m_Abilities[i].Initialize(this, i);
                    m_Abilities[i].Awake();
                }
            }
            m_Initialized = true;
        }

        /// <summary>
        /// Adds an ability of the type and hands it back.
        /// </summary>
        public T AddAbility<T>() where T : Ability, new()
        {
            var ability = new T();
            AddAbility(ability);
            return ability;
        }

        public void AddAbility(Ability ability)
        {
            var abilities = new Ability[m_Abilities.Length + 1];
            Array.Copy(m_Abilities, abilities, m_Abilities.Length);
            abilities[m_Abilities.Length] = ability;
            m_Abilities = abilities;
            if (m_GameObject != null)
            {
                ability.Initialize(this, m_Abilities.Length - 1);
                ability.Awake();
            }
        }

        public T GetAbility<T>() where T : Ability
        {
            foreach (var ability in m_Abilities)
            {
                if (ability is T found)
                {
                    return found;
                }
            }
            foreach (var ability in m_ItemAbilities)
            {
                if (ability is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T GetAbility<T>(int index) where T : Ability
        {
            return index >= 0 && index < m_Abilities.Length ? m_Abilities[index] as T : null;
        }

        public Ability GetAbility(int index)
        {
            return index >= 0 && index < m_Abilities.Length ? m_Abilities[index] : null;
        }

        public T[] GetAbilities<T>() where T : Ability
        {
            var found = new List<T>();
            foreach (var ability in m_Abilities)
            {
                if (ability is T typed)
                {
                    found.Add(typed);
                }
            }
            return found.ToArray();
        }

        public bool TryGetAbility<T>(out T ability) where T : Ability
        {
            ability = GetAbility<T>();
            return ability != null;
        }

        public bool IsAbilityTypeActive<T>() where T : Ability
        {
            return IsAbilityTypeActive(typeof(T));
        }

        public bool IsAbilityTypeActive(Type abilityType)
        {
            foreach (var ability in m_ActiveAbilities)
            {
                if (abilityType.IsInstanceOfType(ability))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The first active ability that the locomotion started while the start flags were raised.
        /// </summary>
        public bool ToggledAbilityActive(out Ability ability)
        {
            ability = null;
            foreach (var active in m_ActiveAbilities)
            {
                if (active.Index >= 0 && active.Index < MAX_ABILITY_COUNT && m_AbilityStarts[active.Index])
                {
                    ability = active;
                    return true;
                }
            }
            return false;
        }

        public bool TryStartAbility(Ability ability)
        {
            return TryStartAbility(ability, false, false);
        }

        public bool TryStartAbility(Ability ability, bool ignorePriority)
        {
            return TryStartAbility(ability, ignorePriority, false);
        }

        /// <summary>
        /// Starts the ability when it is enabled, not active, not blocked by an active ability and its
        /// <see cref="Ability.CanStartAbility"/> allows (the last is skipped with <paramref name="ignoreCanStartCheck"/>).
        /// </summary>
        public bool TryStartAbility(Ability ability, bool ignorePriority, bool ignoreCanStartCheck)
        {
            // ignorePriority is never read in this stub, so every start path behaves the same.
            // Only ShouldBlockAbilityStart and ShouldStopActiveAbility decide conflicts. The
            // Opsive locomotion also weighs abilities by their order in the list unless that flag
            // is set.
            if (ability == null || !ability.Enabled || (ability.IsActive && !ability.CanReceiveMultipleStarts))
            {
                return false;
            }
            if (ability.CharacterLocomotion != this)
            {
                return false;
            }
            if (!ignoreCanStartCheck)
            {
                if (!m_Alive && !ability.CanStayActivatedOnDeath)
                {
                    return false;
                }
                foreach (var active in m_ActiveAbilities)
                {
                    if (active.ShouldBlockAbilityStart(ability))
                    {
                        return false;
                    }
                }
                if (!ability.CanStartAbility())
                {
                    return false;
                }
            }
            if (ability.IsActive)
            {
                return true;
            }
            if (!ability.IsConcurrent)
            {
                foreach (var active in m_ActiveAbilities.ToArray())
                {
                    if (!active.IsConcurrent && ability.ShouldStopActiveAbility(active))
                    {
                        TryStopAbility(active, true);
                    }
                }
            }
            m_ActiveAbilities.Add(ability);
            ability.SetActive(true, m_ActiveAbilities.Count - 1);
            if (!string.IsNullOrEmpty(ability.StateName))
            {
                StateManager.SetState(m_GameObject, ability.StateName, true);
            }
            ability.AbilityStarted();
            NoteAbilityStarted(ability);
            ability.OnAbilityActiveChange?.Invoke(ability, true);
            EventHandler.ExecuteEvent(m_GameObject, "OnCharacterAbilityActive", ability, true);
            return true;
        }

        /// <summary>
        /// Starts the ability with the activator that asked for it.
        /// </summary>
        public bool TryStartAbility(Ability ability, object activator, bool ignorePriority, bool ignoreCanStartCheck)
        {
            if (ability != null && ability.Index >= 0 && ability.Index < MAX_ABILITY_COUNT)
            {
                m_AbilityStartActivators[ability.Index] = activator;
            }
            return TryStartAbility(ability, ignorePriority, ignoreCanStartCheck);
        }

        public bool TryStopAbility(Ability ability)
        {
            return TryStopAbility(ability, false, false);
        }

        public bool TryStopAbility(Ability ability, bool force)
        {
            return TryStopAbility(ability, force, false);
        }

        /// <summary>
        /// Stops the active ability when its <see cref="Ability.CanStopAbility(bool)"/> allows, or always when forced.
        /// </summary>
        public bool TryStopAbility(Ability ability, bool force, bool fromController)
        {
            if (ability == null || !ability.IsActive)
            {
                return false;
            }
            if (!ability.CanStopAbility(force) && !force)
            {
                return false;
            }
            m_ActiveAbilities.Remove(ability);
            ability.SetActive(false, -1);
            if (!string.IsNullOrEmpty(ability.StateName))
            {
                StateManager.SetState(m_GameObject, ability.StateName, false);
            }
            ability.AbilityStopped(force);
            NoteAbilityStopped(ability);
            ability.OnAbilityActiveChange?.Invoke(ability, false);
            EventHandler.ExecuteEvent(m_GameObject, "OnCharacterAbilityActive", ability, false);
            return true;
        }

        /// <summary>
        /// Stops every active ability.
        /// </summary>
        public void StopAllAbilities(bool force = true)
        {
            foreach (var ability in m_ActiveAbilities.ToArray())
            {
                TryStopAbility(ability, force);
            }
        }

        /// <summary>
        /// Turns the movement on or off; while off the input moves nothing.
        /// </summary>
        public void EnableMovement(bool enable)
        {
            IsMovementEnabled = enable;
            if (!enable)
            {
                SetInputVector(Vector2.zero);
            }
        }

        public bool SetMovementType(Type movementType)
        {
            foreach (var type in m_MovementTypes)
            {
                if (type != null && type.GetType() == movementType)
                {
                    m_ActiveMovementType = type;
                    return true;
                }
            }
            return false;
        }

        public bool SetMovementType(string movementTypeFullName)
        {
            foreach (var type in m_MovementTypes)
            {
                if (type != null && type.GetType().FullName == movementTypeFullName)
                {
                    m_ActiveMovementType = type;
                    return true;
                }
            }
            m_MovementTypeFullName = movementTypeFullName;
            return false;
        }

        public override void Move(float horizontalMovement, float forwardMovement, float deltaYawRotation)
        {
            if (!IsMovementEnabled)
            {
                horizontalMovement = 0f;
                forwardMovement = 0f;
            }
            base.Move(horizontalMovement, forwardMovement, deltaYawRotation);
        }

        /// <summary>
        /// Runs the abilities for the frame: active ones update, inactive ones get their inactive update and
        /// automatic ones start when they can.
        /// </summary>
        public virtual void Update()
        {
            UpdateAbilities();
        }

        protected void UpdateAbilities()
        {
            m_LastAbilityUpdateFrame = Time.frameCount;
            if (!m_Initialized)
            {
                InitializeAbilities();
            }
            foreach (var ability in m_Abilities)
            {
                if (ability == null || !ability.Enabled)
                {
                    continue;
                }
                if (ability.IsActive)
                {
                    ability.Update();
                    ability.UpdateRotation();
                    ability.UpdatePosition();
                    ability.UpdateAnimator();
                }
                else
                {
                    ability.InactiveUpdate();
                    if (ability.StartType == Ability.AbilityStartType.Automatic)
                    {
                        TryStartAbility(ability);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the abilities' late update. If a subclass hides <see cref="Update"/>, the abilities' frame
        /// update runs here instead, so they still update once a frame.
        /// </summary>
        public virtual void LateUpdate()
        {
            if (m_LastAbilityUpdateFrame != Time.frameCount)
            {
                UpdateAbilities();
            }
            foreach (var ability in m_ActiveAbilities.ToArray())
            {
                ability.LateUpdate();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            EventHandler.UnregisterEvent<Vector3, Vector3, GameObject>(gameObject, "OnDeath", OnDeath);
            EventHandler.UnregisterEvent(gameObject, "OnRespawn", OnRespawn);
            foreach (var ability in m_Abilities)
            {
                ability?.OnDestroy();
            }
        }

        /// <summary>
        /// True when the character is the one this machine controls (no network: always).
        /// </summary>
        public bool IsLocalPlayer()
        {
            return true;
        }
    }

    /// <summary>
    /// Sets the character's animator parameters.
    /// </summary>
    public class AnimatorMonitor : StateBehavior
    {
        public float HorizontalMovement { get; protected set; }
        public float ForwardMovement { get; protected set; }
        public float Pitch { get; protected set; }
        public float Yaw { get; protected set; }
        public float Speed { get; protected set; }
        public int AbilityIndex { get; protected set; }
        public int AbilityIntData { get; protected set; }
        public float AbilityFloatData { get; protected set; }
        public bool Moving { get; protected set; }
        public bool IsCrawling { get; set; }

        /// <summary>
        /// These setters only store the value and always return true. The timeScale argument is
        /// ignored and no Animator is touched. The Opsive AnimatorMonitor writes the parameters to
        /// the character's Animator.
        /// </summary>
        public bool SetHorizontalMovementParameter(float value, float timeScale) { HorizontalMovement = value; return true; }
        public bool SetForwardMovementParameter(float value, float timeScale) { ForwardMovement = value; return true; }
        public bool SetSpeedParameter(float value, float timeScale) { Speed = value; return true; }
        public bool SetAbilityIndexParameter(int value) { AbilityIndex = value; return true; }
        public bool SetAbilityIntDataParameter(int value) { AbilityIntData = value; return true; }
        public bool SetAbilityFloatDataParameter(float value, float timeScale) { AbilityFloatData = value; return true; }
        public bool SetMovingParameter(bool value) { Moving = value; return true; }
    }

    /// <summary>
    /// Plays footstep effects.
    /// </summary>
    public class CharacterFootEffects : StateBehavior
    {
        [SerializeField] protected Transform m_LeftFootTransform;
        [SerializeField] protected Transform m_RightFootTransform;
        [SerializeField] protected bool m_FindAudioSource;
        [SerializeField] protected AudioSource m_AudioSource;

        protected Transform m_Transform;
        protected CharacterLayerManager m_CharacterLayerManager;
        protected RaycastHit m_LastImpactHitInfo;

        public override void Awake()
        {
            base.Awake();
            m_Transform = transform;
            m_CharacterLayerManager = GetComponent<CharacterLayerManager>();
        }

        /// <summary>
        /// Places a footstep for the foot; true when one was placed.
        /// </summary>
        public virtual bool FootStep(Transform foot, bool flipFootprint)
        {
            // No effect or footprint is spawned here; the method only reports whether a foot
            // transform was given. The Opsive foot effects spawn the surface effect at the foot.
            return foot != null;
        }
    }

    /// <summary>
    /// The character's physics layers and sound settings.
    /// </summary>
    public class CharacterLayerManager : MonoBehaviour
    {
        [SerializeField] protected LayerMask m_SolidObjectLayers;
        [SerializeField] protected LayerMask m_CharacterLayer;
        [SerializeField] protected float m_SoundSpatialBlend = 1f;
        [SerializeField] protected UnityEngine.Audio.AudioMixerGroup m_SoundMixerGroup;

        public static AudioSource PlayerSoundPrefab { get; set; }
        public static AudioSource AISoundPrefab { get; set; }

        public LayerMask SolidObjectLayers { get => m_SolidObjectLayers; set => m_SolidObjectLayers = value; }
        public LayerMask CharacterLayer { get => m_CharacterLayer; set => m_CharacterLayer = value; }
        public float SoundSpatialBlend { get => m_SoundSpatialBlend; set => m_SoundSpatialBlend = value; }
        public UnityEngine.Audio.AudioMixerGroup SoundMixerGroup { get => m_SoundMixerGroup; set => m_SoundMixerGroup = value; }

        public static bool IsInLayerMask(int layer, int layerMask)
        {
            return ((1 << layer) & layerMask) != 0;
        }

        public static bool IsInLayerMask(GameObject gameObject, int layerMask)
        {
            return gameObject != null && IsInLayerMask(gameObject.layer, layerMask);
        }
    }
}

namespace Opsive.UltimateCharacterController.Character.MovementTypes
{
    using System;
    using UnityEngine;

    /// <summary>
    /// How the character's input turns into movement and rotation.
    /// </summary>
    [Serializable]
    public abstract partial class MovementType
    {
        protected UltimateCharacterLocomotion m_CharacterLocomotion;
        protected Transform m_Transform;

        public virtual void Initialize(UltimateCharacterLocomotion characterLocomotion)
        {
            m_CharacterLocomotion = characterLocomotion;
            m_Transform = characterLocomotion.transform;
        }

        public virtual float GetDeltaYawRotation(float characterHorizontalMovement, float characterForwardMovement, float cameraHorizontalMovement, float cameraVerticalMovement)
        {
            // Every movement type in this stub passes the camera's horizontal movement straight
            // through as the yaw change, Adventure included, since it overrides nothing. In
            // Opsive, each movement type computes its own rotation from the character and camera
            // input.
            return cameraHorizontalMovement;
        }

        public virtual Vector2 GetInputVector(Vector2 inputVector)
        {
            return inputVector;
        }
    }

    /// <summary>
    /// The adventure movement type.
    /// </summary>
    public class Adventure : MovementType
    {
    }
}

namespace Opsive.UltimateCharacterController.Character.MovementTypes.Flying
{
    using UnityEngine;

    /// <summary>
    /// The object that is flown (a craft) and its velocity, as the flying movement keeps them.
    /// </summary>
    public static class FlyingMovement
    {
        public static Transform transform { get; set; }
        public static Vector3 Velocity { get; set; }
    }

    /// <summary>
    /// Space conversions of the flying controller.
    /// </summary>
    public static class ControllerTransformer
    {
        public static Vector3 WorldToLocal(Transform space, Vector3 worldPosition)
        {
            return space != null ? space.InverseTransformPoint(worldPosition) : worldPosition;
        }

        public static Vector3 LocalToWorld(Transform space, Vector3 localPosition)
        {
            return space != null ? space.TransformPoint(localPosition) : localPosition;
        }
    }
}

/// <summary>
/// The stance that <see cref="Opsive.UltimateCharacterController.Character.UltimateCharacterLocomotion.MovingState"/>
/// reports. In the global namespace: its users import no Opsive namespace that would hold it.
/// </summary>
public enum EMovingStateType
{
    Standing,
}
