using UnityEngine;
using UnityEngine.UIElements;

namespace UI.ObjectMarker
{
    /// <summary>
    /// The element of an orbit object marker: icon, health and shield, level, distance and the
    /// lock-on state. The marker's variables write into its parts as they change.
    /// </summary>
    public class OrbitObjectMarkerVE : VisualElement
    {
        public const string LOCK_STATUS_PREFIX = "lock-status--";
        public const string TARGET_DESTROYED = "marker--destroyed";

        /// <summary>
        /// A part that shows one value as text and keeps it.
        /// </summary>
        public class ValueVE<T> : Label
        {
            public T Value;

            public ValueVE(string className)
            {
                AddToClassList(className);
            }

            public void Set(T value)
            {
                Value = value;
                text = value == null ? string.Empty : value.ToString();
            }

            /// <summary>
            /// Shows the variable's value now and every later one.
            /// </summary>
            public void SetBindingByRef(ref EventVariable<T> variable)
            {
                if (variable == null)
                    return;

                variable.OnChanged += Set;
                Set(variable.Value);
            }
        }

        /// <summary>
        /// The marker's icon: its sprite, tint and modifier classes.
        /// </summary>
        public class IconVE : VisualElement
        {
            public Sprite Sprite;

            public IconVE()
            {
                AddToClassList("marker-icon");
            }

            public void SetIcon(Sprite sprite)
            {
                Sprite = sprite;
                style.backgroundImage = sprite == null ? new StyleBackground(StyleKeyword.None) : new StyleBackground(sprite);
            }

            public void SetColor(ColorMarkerOverride colors)
            {
                if (colors == null)
                    return;

                style.unityBackgroundImageTintColor = colors.IconColor;
                style.borderTopColor = colors.BorderColor;
                style.borderBottomColor = colors.BorderColor;
                style.borderLeftColor = colors.BorderColor;
                style.borderRightColor = colors.BorderColor;
            }

            public void AddModifierClass(string className)
            {
                AddToClassList(className);
            }
        }

        /// <summary>
        /// The health bar: hit points out of a maximum, drawn as a filled share.
        /// </summary>
        public class HealthBarVE : VisualElement
        {
            public float _hp;
            public int _maxHP;

            public float HP
            {
                get => _hp;
                set
                {
                    _hp = value;
                    UpdateFill();
                }
            }

            public int MaxHP
            {
                get => _maxHP;
                set
                {
                    _maxHP = value;
                    UpdateFill();
                }
            }

            public float Fill => _maxHP <= 0 ? 0f : Mathf.Clamp01(_hp / _maxHP);

            /// <summary>
            /// Makes the bar a full health bar of the given maximum.
            /// </summary>
            public void SetAsHealthBar(float maxHitPoints)
            {
                AddToClassList("marker-health-bar");
                _maxHP = (int)maxHitPoints;
                HP = maxHitPoints;
            }

            public void SetVisible(bool visible)
            {
                style.display = visible ? DisplayStyle.Flex : DisplayStyle.None;
            }

            public void UpdateFill()
            {
                style.width = new Length(Fill * 100f, LengthUnit.Percent);
            }
        }

        /// <summary>
        /// The shield: energy out of a maximum; shown while the object is invulnerable.
        /// </summary>
        public class ShieldVE : VisualElement
        {
            public float MaxEnergy;
            public float Energy;

            public void SetVisible(bool visible)
            {
                style.display = visible ? DisplayStyle.Flex : DisplayStyle.None;
            }

            public void SetMaxEnergy(float maxEnergy)
            {
                MaxEnergy = maxEnergy;
            }

            public void SetEnergy(float energy)
            {
                Energy = energy;
            }
        }

        /// <summary>
        /// Health bar and shield together.
        /// </summary>
        public class HealthPartsVE : VisualElement
        {
            public HealthBarVE HealthBar = new HealthBarVE();
            public ShieldVE Shield = new ShieldVE();

            public HealthPartsVE()
            {
                Add(HealthBar);
                Add(Shield);
            }
        }

        /// <summary>
        /// The marker this element shows.
        /// </summary>
        public OrbitObjectMarker Marker;

        public IconVE Icon = new IconVE();
        public HealthPartsVE HealthVE = new HealthPartsVE();
        public ValueVE<int> Level = new ValueVE<int>("marker-level");
        public ValueVE<float> MaxHp = new ValueVE<float>("marker-max-hp");
        public ValueVE<float> CurrentHp = new ValueVE<float>("marker-hp");
        public ValueVE<string> DistanceLabel = new ValueVE<string>("marker-distance");
        public ValueVE<bool> TargetDestroyed = new ValueVE<bool>("marker-enabled");

        public string _lockStatusClass;

        public OrbitObjectMarkerVE()
        {
            Add(Icon);
            Add(HealthVE);
            Add(Level);
            Add(DistanceLabel);
        }

        /// <summary>
        /// Styles the element after the lock state; the previous state's class is removed.
        /// </summary>
        public void LockOnStatusChanged<TStatus>(TStatus status)
        {
            if (_lockStatusClass != null)
                RemoveFromClassList(_lockStatusClass);

            _lockStatusClass = LOCK_STATUS_PREFIX + status.ToString().ToLowerInvariant();
            AddToClassList(_lockStatusClass);
        }

        public void TargetLockChanged<TStatus>(TStatus status)
        {
            LockOnStatusChanged(status);
        }

        /// <summary>
        /// Shows the marker's current state again.
        /// </summary>
        public void Update()
        {
            if (Marker != null)
                EnableInClassList(TARGET_DESTROYED, Marker.Enabled != null && !Marker.Enabled.Value);

            MarkDirtyRepaint();
        }
    }
}
