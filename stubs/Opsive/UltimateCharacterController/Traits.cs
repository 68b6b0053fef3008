// Stand-in for the Opsive traits (Opsive.UltimateCharacterController.Traits): attributes keep their values, health takes damage and heals.
namespace Opsive.UltimateCharacterController.Traits
{
    using System;
    using System.Collections.Generic;
    using Opsive.Shared.Events;
    using EventHandler = Opsive.Shared.Events.EventHandler;
    using Opsive.Shared.StateSystem;
    using UnityEngine;

    /// <summary>
    /// A named value between a minimum and a maximum (health, oxygen...). It does not change by itself.
    /// </summary>
    [Serializable]
    public class Attribute
    {
        /// <summary>
        /// Why the value changed.
        /// </summary>
        public enum UpdateType
        {
            Normal,
            Heal,
            Damage,
            Reset,
        }

        /// <summary>
        /// How the value changes over time once set to update.
        /// </summary>
        public enum AutoUpdateValue
        {
            None,
            Decrease,
            Increase,
        }

        [SerializeField] protected string m_Name;
        [SerializeField] protected float m_MinValue;
        [SerializeField] protected float m_MaxValue = 100f;
        [SerializeField] protected float m_Value = 100f;

        private GameObject m_GameObject;

        public Attribute()
        {
        }

        public Attribute(string name, float value)
        {
            m_Name = name;
            m_Value = value;
            m_MaxValue = Math.Max(m_MaxValue, value);
        }

        public string Name { get => m_Name; set => m_Name = value; }
        public float MinValue { get => m_MinValue; set => m_MinValue = value; }
        public float MaxValue { get => m_MaxValue; set { m_MaxValue = value; if (m_Value > value) { SetValue(value); } } }
        public float Value { get => m_Value; set => SetValue(value); }
        public AutoUpdateValue AutoUpdateValueType { get; set; }
        public float AutoUpdateAmount { get; set; }
        public float AutoUpdateInterval { get; set; }
        public float AutoUpdateStartDelay { get; set; }
        public bool AutoUpdate { get; set; }
        public float RecoverRate { get; set; }
        public float RecoverDelay { get; set; }
        public float MaxSpeed { get; set; }
        public UpdateType LastUpdateType { get; private set; }

        /// <summary>
        /// Called with the attribute after every change.
        /// </summary>
        public event Action<Attribute> OnValueChange;

        /// <summary>
        /// Called with the attribute and the change after every change.
        /// </summary>
        public event Action<Attribute, float> onValueUpdated;

        public bool IsFull => m_Value >= m_MaxValue;

        /// <summary>
        /// Starts changing the value over time by the amount (kept as the auto update settings).
        /// </summary>
        public void Start(float amount)
        {
            AutoUpdateAmount = amount;
            AutoUpdateValueType = amount < 0f ? AutoUpdateValue.Decrease : AutoUpdateValue.Increase;
            AutoUpdate = amount != 0f;
        }

        internal void Initialize(GameObject gameObject)
        {
            m_GameObject = gameObject;
        }

        public void SetValue(float value)
        {
            SetValue(value, UpdateType.Normal);
        }

        /// <summary>
        /// Sets the value within [MinValue, MaxValue] and sends "OnAttributeUpdateValue" on the owner.
        /// </summary>
        public void SetValue(float value, UpdateType updateType)
        {
            var previous = m_Value;
            m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue);
            LastUpdateType = updateType;
            OnValueChange?.Invoke(this);
            onValueUpdated?.Invoke(this, m_Value - previous);
            if (m_GameObject != null)
            {
                EventHandler.ExecuteEvent(m_GameObject, "OnAttributeUpdateValue", this);
            }
        }

        public void ResetValue()
        {
            SetValue(m_MaxValue, UpdateType.Reset);
        }

        public bool IsValid(float amount)
        {
            var value = m_Value + amount;
            return value >= m_MinValue && value <= m_MaxValue;
        }
    }

    /// <summary>
    /// The attributes of an object, found by name.
    /// </summary>
    public class AttributeManager : StateBehavior
    {
        [SerializeField] protected Attribute[] m_Attributes = new Attribute[] { new Attribute("Health", 100f) };

        /// <summary>
        /// The object that receives the attributes' events; set by the character code.
        /// </summary>
        public object EventDispatcher { get; set; }

        public Attribute[] Attributes
        {
            get => m_Attributes;
            set
            {
                m_Attributes = value ?? new Attribute[0];
                foreach (var attribute in m_Attributes)
                {
                    attribute?.Initialize(gameObject);
                }
            }
        }

        public override void Awake()
        {
            base.Awake();
            foreach (var attribute in m_Attributes)
            {
                attribute?.Initialize(gameObject);
            }
        }

        public Attribute GetAttribute(string name)
        {
            foreach (var attribute in m_Attributes)
            {
                if (attribute != null && attribute.Name == name)
                {
                    return attribute;
                }
            }
            return null;
        }

        public T GetAttribute<T>(string name) where T : Attribute
        {
            return GetAttribute(name) as T;
        }

        /// <summary>
        /// Adds an attribute (or hands back the one with the name).
        /// </summary>
        public Attribute AddAttribute(string name, float value)
        {
            var existing = GetAttribute(name);
            if (existing != null)
            {
                return existing;
            }
            var attribute = new Attribute(name, value);
            attribute.Initialize(gameObject);
            var attributes = new List<Attribute>(m_Attributes) { attribute };
            m_Attributes = attributes.ToArray();
            return attribute;
        }
    }

    /// <summary>
    /// Health from the attribute manager's health attribute: damage lowers it, heal raises it, at zero the
    /// object dies ("OnDeath" event).
    /// </summary>
    public class Health : StateBehavior
    {
        [SerializeField] protected string m_HealthAttributeName = "Health";
        [SerializeField] protected bool m_Invincible;

        protected AttributeManager m_AttributeManager;
        protected Attribute m_HealthAttribute;

        public bool Invincible { get => m_Invincible; set => m_Invincible = value; }
        public float HealthValue => m_HealthAttribute != null ? m_HealthAttribute.Value : 0f;
        public float CurrentHealth => HealthValue;
        public float Value => HealthValue;
        public float MaxHealthValue => m_HealthAttribute != null ? m_HealthAttribute.MaxValue : 0f;

        public override void Awake()
        {
            base.Awake();
            m_AttributeManager = GetComponent<AttributeManager>();
            if (m_AttributeManager != null)
            {
                m_HealthAttribute = m_AttributeManager.GetAttribute(m_HealthAttributeName);
            }
            if (m_HealthAttribute == null)
            {
                m_HealthAttribute = new Attribute(m_HealthAttributeName, 100f);
                m_HealthAttribute.Initialize(gameObject);
            }
        }

        public virtual bool IsAlive()
        {
            return HealthValue > 0f;
        }

        public virtual void Damage(float amount)
        {
            Damage(amount, Vector3.zero, Vector3.zero, 0f, null);
        }

        public virtual void Damage(float amount, Vector3 position, Vector3 direction, float forceMagnitude, GameObject attacker)
        {
            if (m_Invincible || !IsAlive() || amount <= 0f)
            {
                return;
            }
            m_HealthAttribute.SetValue(m_HealthAttribute.Value - amount, Attribute.UpdateType.Damage);
            EventHandler.ExecuteEvent(gameObject, "OnHealthDamage", amount, position, direction * forceMagnitude, attacker);
            if (!IsAlive())
            {
                Die(position, direction * forceMagnitude, attacker);
            }
        }

        public virtual bool Heal(float amount)
        {
            if (!IsAlive() || amount <= 0f)
            {
                return false;
            }
            m_HealthAttribute.SetValue(m_HealthAttribute.Value + amount, Attribute.UpdateType.Heal);
            EventHandler.ExecuteEvent(gameObject, "OnHealthHeal", amount);
            return true;
        }

        public virtual void ImmediateDeath()
        {
            m_HealthAttribute.SetValue(0f, Attribute.UpdateType.Damage);
            Die(transform.position, Vector3.zero, null);
        }

        public virtual void Die(Vector3 position, Vector3 force, GameObject attacker)
        {
            EventHandler.ExecuteEvent(gameObject, "OnDeath", position, force, attacker);
        }
    }

    /// <summary>
    /// The character's health.
    /// </summary>
    public class CharacterHealth : Health
    {
    }

    /// <summary>
    /// Brings an object back at its start (or a given) position.
    /// </summary>
    public class Respawner : StateBehavior
    {
        protected Vector3 m_StartPosition;
        protected Quaternion m_StartRotation;

        public override void Awake()
        {
            base.Awake();
            m_StartPosition = transform.position;
            m_StartRotation = transform.rotation;
        }

        public virtual void Respawn()
        {
            Respawn(m_StartPosition, m_StartRotation, true);
        }

        public virtual void Respawn(Vector3 position, Quaternion rotation, bool transformChange)
        {
            transform.position = position;
            transform.rotation = rotation;
            EventHandler.ExecuteEvent(gameObject, "OnRespawn");
        }
    }

    /// <summary>
    /// The character's respawner.
    /// </summary>
    public class CharacterRespawner : Respawner
    {
    }
}

namespace Opsive.UltimateCharacterController.Traits.Damage
{
    using UnityEngine;

    /// <summary>
    /// An object that takes damage.
    /// </summary>
    public interface IDamageTarget
    {
        GameObject Owner { get; }
        GameObject HitGameObject { get; }
        void Damage(DamageData damageData);
        bool IsAlive();
    }

    /// <summary>
    /// One hit's damage.
    /// </summary>
    public class DamageData
    {
        public float Amount { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Direction { get; set; }
        public float ForceMagnitude { get; set; }
        public GameObject DamageOriginator { get; set; }
        public Collider HitCollider { get; set; }
    }

    /// <summary>
    /// Hands damage to its target.
    /// </summary>
    public class DamageProcessor : ScriptableObject
    {
        public virtual void Process(IDamageTarget target, DamageData damageData)
        {
            target.Damage(damageData);
        }
    }
}

namespace Opsive.UltimateCharacterController.Traits.Random
{
    /// <summary>
    /// A random value within a range.
    /// </summary>
    [System.Serializable]
    public struct RandomFloat
    {
        public float Min;
        public float Max;

        public RandomFloat(float min, float max) { Min = min; Max = max; }

        public float RandomValue => Opsive.Shared.Utility.MathUtility.RandomFloat(Min, Max);
    }
}
