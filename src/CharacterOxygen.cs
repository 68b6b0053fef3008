/*
 * Drives the character's Oxygen attribute from the atmospheric volume it stands in, once per
 * attribute update. The code picks one outcome per update: healing at the cost of oxygen, a
 * perk-driven refill, a tank or deposit drain, or a plain change by the volume's damage rate. Each
 * branch clamps the new value and returns, so the oxygen value changes at most once per update.
 * Turning oxygen-ignoring on also switches the tank off, and taking control of a wreck turret
 * turns ignoring off again.
 */
using SYSALIN.Game;
using SYSALIN.Game.Player;
using Gameplay.Perks;
using UnityEngine;

public partial class CharacterOxygen : CharacterAtmosphericAttribute
{
    public override string AtmosphericAttributeName => "Oxygen";
    
    [SerializeField] public float takeDamageOxygenLevel = 100;
    [SerializeField] public float depositActivationOxygenLevel = 95;
    [SerializeField] public float oxygenDepositDrainRate = -1f;
    [SerializeField] public float oxygenDepositFillRate = 1.5f;
    [SerializeField] public bool oxygenTankOn;
    
    /// <summary>
    /// Setting this to true also switches the tank off. Setting it to false leaves the tank as it
    /// is.
    /// </summary>
    public bool IgnoreOxygen
    {
        get => ignoreOxygen;
        set
        {
            if (value)
                OxygenTankOn = false;
            ignoreOxygen = value;
        }
    }

    [SerializeField] public float noOxygenDamage = 5f;
    [SerializeField] public bool ignoreOxygen;
    [SerializeField] public PlayerPerkLoader localPerkLoader;

    public float TakeDamageOxygenLevel
    {
        get => takeDamageOxygenLevel;
        set => takeDamageOxygenLevel = value;
    }

    public bool OxygenTankOn
    {
        get => oxygenTankOn;
        set => oxygenTankOn = value;
    }

    public float OxygenDepositDrainRate
    {
        get => oxygenDepositDrainRate;
        set => oxygenDepositDrainRate = value;
    }

    public float OxygenDepositFillRate
    {
        get => oxygenDepositFillRate;
        set => oxygenDepositFillRate = value;
    }

    [SerializeField] public PerkBuff lowOxygenUsageInWreckTurretsPerk;

    /// <summary>
    /// Setting this to true clears ignoreOxygen through the IgnoreOxygen setter. Setting it to
    /// false changes nothing else.
    /// </summary>
    public bool ControllingWreckTurret
    {
        get => controllingWreckTurret;
        set
        {
            controllingWreckTurret = value;
            if (value && ignoreOxygen)
                IgnoreOxygen = false;
        }
    }
    
    public bool controllingWreckTurret;
    public Player _player;
    public Gameplay.Damage.DamageType DamageType;
    public float _deltaDamage;
    public float _deltaFill;

    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Returns true only when a loader is assigned, it has an equipped perk, and that perk's data
    /// is the assigned buff. Otherwise it returns false.
    /// </summary>
    public bool LowOxygenUsageInWreckTurretsPerkSelected()
    {
        if (!localPerkLoader)
            return false;
        if (!localPerkLoader.HasEquippedPerk)
            return false;
        return localPerkLoader.CurrentlyEquippedPerk.perk.data == lowOxygenUsageInWreckTurretsPerk;
    }

    public void OnJetpackMaxOxygenChanged()
    {
    }

    public override void OnUpdateAttribute()
    {
        base.OnUpdateAttribute();
        // Outside any volume, or while oxygen is ignored, the value stays unchanged.
        if (currentAtmosphericVolume is null)
            return;
        if (ignoreOxygen)
            return;
        var atmosphericAttribute = currentAtmosphericVolume.GetAtmosphericAttribute(AtmosphericAttributeName);
        var attribute            = AttributeManager.GetAttribute(atmosphericAttribute.AtmosphericAttributeName);
        // For example, a volume value of 0.5 and a fill rate of 2 give a _deltaFill of 1.
        _deltaFill = atmosphericAttribute.Value * atmosphericAttribute.FillRate;
        var oxygenLevel = GetCurrentOxygenLevel();
        _deltaDamage = atmosphericAttribute.DamageRate;
        // With a negative damage rate and oxygen above the safe lower limit, a hurt player trades
        // _deltaFill oxygen for HealingRate health. At full health the update falls through to the
        // checks below.
        if (_deltaDamage < 0 && oxygenLevel > atmosphericAttribute.SafeLowerLimit)
        {
            var healthAttribute = AttributeManager.GetAttribute("Health");
            if (healthAttribute.Value < healthAttribute.MaxValue)
            {
                attribute.SetValue(Mathf.Clamp(attribute.Value - _deltaFill, attribute.MinValue, atmosphericAttribute.MaxValue));
                _player.Health.Value.Heal(atmosphericAttribute.HealingRate, _player.OrbitObjectParent.Value);
                return;
            }
        }
        
        var oxygenDepositFillPerkIsActive = _player.DeviceInventory.HasActivePerk(PerkType.O2Fill);
        // Without the tank, the O2Fill perk adds the raw FillRate, not scaled by the volume value,
        // until the level reaches SafeUpperLimit.
        if (!oxygenTankOn && oxygenDepositFillPerkIsActive && oxygenLevel < atmosphericAttribute.SafeUpperLimit)
        {
            attribute.SetValue(Mathf.Clamp(attribute.Value + atmosphericAttribute.FillRate, attribute.MinValue, attribute.MaxValue));
            return;
        }

        if (_deltaDamage > 0)
        {
            // The perk cuts drain to a fifth, for example from 5 to 1. The reduced value only
            // matters if the update reaches the last line.
            if (controllingWreckTurret && LowOxygenUsageInWreckTurretsPerkSelected())
                _deltaDamage *= 0.2f;
            if (oxygenTankOn || oxygenDepositFillPerkIsActive)
            {
                if (attribute.Value < attribute.MaxValue)
                {
                    // With the tank or the perk, and oxygen below its maximum, the level drops by
                    // _deltaFill instead of _deltaDamage.
                    attribute.SetValue(Mathf.Clamp(attribute.Value - _deltaFill, attribute.MinValue, attribute.MaxValue));
                    return;
                }
            }
        }

        // This case is reached at full health in a breathable volume, and it leaves oxygen
        // unchanged.
        if (_deltaDamage < 0 && _deltaFill > 0 && oxygenLevel > atmosphericAttribute.SafeLowerLimit)
        {
            return;
        }

        // A negative rate raises oxygen here. For example, a level of 50 with a rate of -2 becomes
        // 52, kept within the attribute's range.
        attribute.SetValue(Mathf.Clamp(attribute.Value - _deltaDamage, attribute.MinValue, attribute.MaxValue));
    }

    public float GetCurrentOxygenLevel()
    {
        var attribute = AttributeManager.GetAttribute(AtmosphericAttributeName);
        return attribute.Value;
    }

    public float GetMaxOxygenLevel()
    {
        var attribute = AttributeManager.GetAttribute(AtmosphericAttributeName);
        return attribute.MaxValue;
    }
}
