// Stand-in for the Opsive character abilities (Opsive.UltimateCharacterController.Character.Abilities): abilities start and stop through the locomotion when their conditions allow.
namespace Opsive.UltimateCharacterController.Character.Abilities
{
    using System;
    using Opsive.UltimateCharacterController.Character;
    using UnityEngine;

    /// <summary>
    /// An ability of the character. The locomotion starts it (<see cref="CanStartAbility"/>, then
    /// <see cref="AbilityStarted"/>), calls <see cref="Update"/> each frame while it is active, and stops it
    /// (<see cref="CanStopAbility"/>, then <see cref="AbilityStopped"/>).
    /// </summary>
    [Serializable]
    public abstract class Ability
    {
        /// <summary>
        /// How the ability starts.
        /// </summary>
        public enum AbilityStartType
        {
            Automatic,
            Manual,
            ButtonDown,
            ButtonDownContinuous,
            DoublePress,
            LongPress,
            Tap,
            Axis,
            DirectControl,
            ExplicitIndex,
        }

        /// <summary>
        /// How the ability stops.
        /// </summary>
        public enum AbilityStopType
        {
            Automatic,
            Manual,
            ButtonUp,
            ButtonDown,
            ButtonToggle,
            LongPress,
            Axis,
        }

        /// <summary>
        /// Whether the ability's state is sent over the network.
        /// </summary>
        public enum SyncAbilityType
        {
            NeverSync,
            SyncOnStartStop,
            AlwaysSync,
        }

        [SerializeField] protected bool m_Enabled = true;
        [SerializeField] protected AbilityStartType m_StartType = AbilityStartType.Automatic;
        [SerializeField] protected AbilityStopType m_StopType = AbilityStopType.Manual;
        [SerializeField] protected string[] m_InputNames = new string[0];

        protected UltimateCharacterLocomotion m_CharacterLocomotion;
        protected GameObject m_GameObject;
        protected Transform m_Transform;
        protected Transform m_CharacterTransform;
        protected Animator m_Animator;
        protected Opsive.Shared.Game.Character m_Character;
        protected float m_NextAllowedStartTime;

        private bool m_IsActive;
        private float m_StartTime = -1f;
        private int m_ActiveIndex = -1;

        /// <summary>
        /// A new ability takes the defaults its type declares (start and stop type, input names, state), as the
        /// editor gives them to an ability added to a character.
        /// </summary>
        protected Ability()
        {
            var type = GetType();
            if (Attribute.GetCustomAttribute(type, typeof(DefaultStartTypeAttribute)) is DefaultStartTypeAttribute startType)
            {
                m_StartType = startType.StartType;
            }
            if (Attribute.GetCustomAttribute(type, typeof(DefaultStopTypeAttribute)) is DefaultStopTypeAttribute stopType)
            {
                m_StopType = stopType.StopType;
            }
            var inputNames = (DefaultInputNameAttribute[])Attribute.GetCustomAttributes(type, typeof(DefaultInputNameAttribute));
            if (inputNames.Length > 0)
            {
                m_InputNames = new string[inputNames.Length];
                foreach (var inputName in inputNames)
                {
                    var index = inputName.Index >= 0 && inputName.Index < inputNames.Length ? inputName.Index : 0;
                    m_InputNames[index] = inputName.InputName;
                }
            }
            if (Attribute.GetCustomAttribute(type, typeof(DefaultStateAttribute)) is DefaultStateAttribute state)
            {
                StateName = state.State;
            }
        }

        /// <summary>
        /// Actions of the locomotion's ability events (started with true, stopped with false).
        /// </summary>
        public Action<Ability, bool> OnAbilityActiveChange;

        public int Index { get; private set; } = -1;
        public bool Enabled { get => m_Enabled; set => SetEnabled(value); }
        public bool IsActive => m_IsActive;
        public int ActiveIndex => m_ActiveIndex;
        public float StartTime => m_StartTime;
        public AbilityStartType StartType { get => m_StartType; set => m_StartType = value; }
        public AbilityStopType StopType { get => m_StopType; set => m_StopType = value; }
        public string[] InputNames { get => m_InputNames; set => m_InputNames = value; }
        /// <summary>
        /// A state flag that a directly controlled ability keeps even while it is not active.
        /// </summary>
        public bool State { get; set; }

        /// <summary>
        /// The state the ability sets on its character while it is active.
        /// </summary>
        public string StateName { get; set; }
        public UltimateCharacterLocomotion CharacterLocomotion => m_CharacterLocomotion;
        public GameObject GameObject => m_GameObject;
        public Transform Transform => m_Transform;
        public GameObject gameObject => m_GameObject;

        /// <summary>
        /// The character the ability belongs to.
        /// </summary>
        public GameObject Character => m_GameObject;
        public Transform transform => m_Transform;

        public virtual bool IsConcurrent => false;
        public virtual bool CanStayActivatedOnDeath => false;
        public SyncAbilityType SyncType { get; set; } = SyncAbilityType.NeverSync;
        public virtual bool SyncAbilityState => SyncType != SyncAbilityType.NeverSync;
        public virtual int AbilityIntData => -1;
        public virtual float AbilityFloatData => -1;
        public virtual bool CanReceiveMultipleStarts => false;

        /// <summary>
        /// Attaches the ability to its character; called by the locomotion.
        /// </summary>
        public void Initialize(UltimateCharacterLocomotion characterLocomotion, int index)
        {
            m_CharacterLocomotion = characterLocomotion;
            Index = index;
            Initialize(characterLocomotion.gameObject);
        }

        public virtual void Initialize(GameObject gameObject)
        {
            m_GameObject = gameObject;
            m_Transform = gameObject.transform;
            m_CharacterTransform = gameObject.transform;
            m_Animator = gameObject.GetComponentInChildren<Animator>();
            m_Character = gameObject.GetComponent<Opsive.Shared.Game.Character>();
            if (m_CharacterLocomotion == null)
            {
                m_CharacterLocomotion = gameObject.GetComponent<UltimateCharacterLocomotion>();
            }
        }

        public virtual void Awake()
        {
        }

        public virtual void Start()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void SetEnabled(bool enabled)
        {
            if (m_Enabled == enabled)
            {
                return;
            }
            m_Enabled = enabled;
            if (!enabled && m_IsActive)
            {
                StopAbility(true);
            }
        }

        /// <summary>
        /// True when the ability wants input checks even while it is not enabled for input.
        /// </summary>
        public virtual bool ShouldCheckInput() { return true; }

        public virtual bool CanStartAbility() { return true; }
        public virtual bool CanStopAbility() { return CanStopAbility(false); }
        public virtual bool CanStopAbility(bool force) { return true; }
        public virtual bool ShouldBlockAbilityStart(Ability startingAbility) { return false; }
        public virtual bool ShouldStopActiveAbility(Ability activeAbility) { return false; }
        public virtual bool CanForceStartAbility() { return false; }

        public virtual void AbilityStarted()
        {
        }

        public virtual void AbilityStopped(bool force)
        {
        }

        public virtual void Update() { }
        public virtual void InactiveUpdate() { }
        public virtual void FixedUpdate() { }
        public virtual void LateUpdate() { }
        public virtual void TrueUpdate() { }
        public virtual void UpdateAnimator() { }
        public virtual void UpdateRotation() { }
        public virtual void UpdatePosition() { }
        public virtual void ApplyRotation() { }
        public virtual void ApplyPosition() { }
        public virtual void OnTriggerEnter(Collider other) { }
        public virtual void OnTriggerExit(Collider other) { }

        public virtual bool OnAbilityActiveCanSendData() { return false; }
        public virtual object[] OnAbilityActiveGetData() { return null; }
        public virtual void OnAbilityActiveSetData(object[] data) { }

        /// <summary>
        /// Stand-in for the game's modified ability: false lets a subclass skip the start-condition check
        /// while it is being set up (the locomotion here does not read it).
        /// </summary>
        [NonSerialized] protected bool enableCanStartAbilityCheck = true;

        /// <summary>
        /// Stand-in for the game's modified ability: the ability's ordered actions (see <see cref="AbilityActionQueue"/>).
        /// </summary>
        [NonSerialized] protected readonly AbilityActionQueue actionQueue = new AbilityActionQueue();

        /// <summary>
        /// Stand-in for the game's modified ability: acts as if the ability's activation key was pressed,
        /// asking the locomotion to start it.
        /// </summary>
        protected void ActivationKey()
        {
            StartAbility();
        }

        /// <summary>
        /// Asks the locomotion to start this ability.
        /// </summary>
        public bool StartAbility()
        {
            return m_CharacterLocomotion != null && m_CharacterLocomotion.TryStartAbility(this);
        }

        /// <summary>
        /// Asks the locomotion to stop this ability.
        /// </summary>
        public bool StopAbility()
        {
            return StopAbility(false);
        }

        public bool StopAbility(bool force)
        {
            return StopAbility(force, false);
        }

        public bool StopAbility(bool force, bool fromController)
        {
            return m_CharacterLocomotion != null && m_CharacterLocomotion.TryStopAbility(this, force, fromController);
        }

        /// <summary>
        /// Stops the ability whatever its <see cref="CanStopAbility(bool)"/> says.
        /// </summary>
        public bool ForceStopAbility(bool fromController)
        {
            return StopAbility(true, fromController);
        }

        internal void SetActive(bool active, int activeIndex)
        {
            m_IsActive = active;
            m_ActiveIndex = active ? activeIndex : -1;
            m_StartTime = active ? Time.time : m_StartTime;
        }

        /// <summary>
        /// Runs the coroutine on the character's locomotion component.
        /// </summary>
        protected Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return m_CharacterLocomotion != null ? m_CharacterLocomotion.StartCoroutine(routine) : null;
        }

        protected T GetComponent<T>()
        {
            return m_GameObject != null ? m_GameObject.GetComponent<T>() : default;
        }

        protected T GetComponentInChildren<T>()
        {
            return m_GameObject != null ? m_GameObject.GetComponentInChildren<T>() : default;
        }

        protected T GetComponentInParent<T>()
        {
            return m_GameObject != null ? m_GameObject.GetComponentInParent<T>() : default;
        }

        protected bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
    }

    /// <summary>
    /// Tells whether the character's movement type lets an ability rotate it.
    /// </summary>
    public class MovementTypeMonitor
    {
        public bool Active { get; set; } = true;
    }

    /// <summary>
    /// Rotates the character to the gravity of the zone it is in.
    /// </summary>
    public class AlignToGravityZone : Ability
    {
        protected MovementTypeMonitor m_MovementTypeMonitor;
        protected Vector3 transrRotationNormalClone;
        protected Vector3 rotISum;
        protected Vector3 sumeOfAllRotsClone;

        public override bool IsConcurrent => true;

        /// <summary>
        /// True when another active ability takes over the character's rotation.
        /// </summary>
        protected virtual bool ExcludeRotationOverrides()
        {
            return false;
        }
    }

    /// <summary>
    /// The crouch ability.
    /// </summary>
    public class Crouch : Ability
    {
    }

    /// <summary>
    /// The jump ability.
    /// </summary>
    public class Jump : Ability
    {
    }

    /// <summary>
    /// Moves the character between two speeds.
    /// </summary>
    public class SpeedChange : Ability
    {
        public override bool IsConcurrent => true;
    }

    /// <summary>
    /// Sets the default input names of an ability type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DefaultInputNameAttribute : Attribute
    {
        public DefaultInputNameAttribute(string inputName) { InputName = inputName; }
        public DefaultInputNameAttribute(string inputName, int index) { InputName = inputName; Index = index; }
        public string InputName { get; }
        public int Index { get; }
    }

    /// <summary>
    /// Sets the default start type of an ability type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultStartTypeAttribute : Attribute
    {
        public DefaultStartTypeAttribute(Ability.AbilityStartType startType) { StartType = startType; }
        public Ability.AbilityStartType StartType { get; }
    }

    /// <summary>
    /// Sets the default stop type of an ability type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultStopTypeAttribute : Attribute
    {
        public DefaultStopTypeAttribute(Ability.AbilityStopType stopType) { StopType = stopType; }
        public Ability.AbilityStopType StopType { get; }
    }

    /// <summary>
    /// Sets the default state name of an ability type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultStateAttribute : Attribute
    {
        public DefaultStateAttribute(string state) { State = state; }
        public string State { get; }
    }

    /// <summary>
    /// Sets the default ability index parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultAbilityIndexAttribute : Attribute
    {
        public DefaultAbilityIndexAttribute(int value) { Value = value; }
        public int Value { get; }
    }

    /// <summary>
    /// Lets a character hold more than one ability of the type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AllowDuplicateTypesAttribute : Attribute
    {
    }
}

namespace Opsive.UltimateCharacterController.Character.Abilities.AI
{
    /// <summary>
    /// Moves an AI character along a path.
    /// </summary>
    public abstract class PathfindingMovement : Ability
    {
    }
}

namespace Opsive.UltimateCharacterController.Character.Abilities.Items
{
    using Opsive.UltimateCharacterController.Items;

    /// <summary>
    /// An ability that works on the character's items.
    /// </summary>
    public abstract class ItemAbility : Ability
    {
        public override bool IsConcurrent => true;
    }

    /// <summary>
    /// Uses the equipped item.
    /// </summary>
    public class Use : ItemAbility
    {
        public CharacterItem UsedItem { get; set; }
    }

    /// <summary>
    /// Equips and unequips item sets.
    /// </summary>
    public class EquipUnequip : ItemAbility
    {
        public int ItemSetCategoryIndex { get; set; }
    }
}
