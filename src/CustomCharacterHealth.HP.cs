using System;
using BufferedEvents.Impacts;
using Gameplay.Damage;

public partial class CustomCharacterHealth
{
    /// <summary>
    /// The current value of the Health attribute; 0 before the attribute is found.
    /// </summary>
    public float HP => CharacterAttribute != null ? CharacterAttribute.Value : 0f;

    /// <summary>
    /// Raised with the previous and the new health whenever HP changes.
    /// </summary>
    public readonly HPChangedEvent OnHPChanged = new HPChangedEvent();

    private float _lastReportedHP;

    /// <summary>
    /// Raised for every character's health drop, with the damage type when known (else null) and
    /// the hit's size as a fraction of the maximum health.
    /// </summary>
    public static event Action<DamageType, ImpactSize> actionBroadcasterOnDamageTaken;

    /// <summary>
    /// How much health the last drop took.
    /// </summary>
    public float _lastHealthChange;

    /// <summary>
    /// The damage type of the hit not yet reported; null for damage of no known type.
    /// </summary>
    public DamageType _lastDamageType;

    public void Update()
    {
        float hp = HP;
        if (hp != _lastReportedHP)
        {
            float previous = _lastReportedHP;
            _lastReportedHP = hp;
            OnHPChanged.Invoke(previous, hp);
            if (hp < previous)
            {
                _lastHealthChange = previous - hp;
                actionBroadcasterOnDamageTaken?.Invoke(_lastDamageType, ImpactSizeOf(_lastHealthChange));
                _lastDamageType = null;
            }
        }
    }

    /// <summary>
    /// Small below the small-damage share of the maximum health, large from the large-damage share.
    /// </summary>
    public ImpactSize ImpactSizeOf(float damage)
    {
        float share = maxHealth > 0f ? damage / maxHealth : 0f;
        if (share >= CHARACTER_LARGE_DAMAGE_THRESHOLD)
        {
            return ImpactSize.Large;
        }

        return share >= CHARACTER_SMALL_DAMAGE_THRESHOLD ? ImpactSize.Medium : ImpactSize.Small;
    }

    /// <summary>
    /// Listeners of a health change: the previous value, then the new one.
    /// </summary>
    public class HPChangedEvent
    {
        private Action<float, float> _listeners;

        public void SubscribeToAction(Action<float, float> action) => _listeners += action;

        public void UnsubscribeToAction(Action<float, float> action) => _listeners -= action;

        public void Invoke(float previous, float current) => _listeners?.Invoke(previous, current);
    }
}
