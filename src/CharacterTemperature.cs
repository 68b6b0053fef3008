/*
 * Moves the character's Temperature attribute toward the temperature of the atmospheric volume it
 * stands in, at a capped rate per second. While the value lies outside a safe range, it sends fire
 * or freeze damage to the local player. Damage grows with frame time and a separate multiplier for
 * each side. While out of range, a shared warning timer on the player's music component is pushed
 * forward. Nothing happens outside a volume or while temperature damage is ignored.
 */
using SYSALIN.Game;
using SYSALIN.Game.Player;
using Gameplay.Damage;
using UnityEngine;

public partial class CharacterTemperature : CharacterAtmosphericAttribute
{
    public override string AtmosphericAttributeName => "Temperature";
    
    public float TemperatureShiftRate
    {
        get => temperatureShiftRate;
        set => temperatureShiftRate = value;
    }
    public float SafeTemperatureUpperLimit
    {
        get => safeTemperatureUpperLimit;
        set => safeTemperatureUpperLimit = value;
    }
    public float SafeTemperatureLowerLimit
    {
        get => safeTemperatureLowerLimit;
        set => safeTemperatureLowerLimit = value;
    }
    public float TooHighTemperatureDamageMult
    {
        get => tooHighTemperatureDamageMult;
        set => tooHighTemperatureDamageMult = value;
    }
    public float TooLowTemperatureDamageMult
    {
        get => tooLowTemperatureDamageMult;
        set => tooLowTemperatureDamageMult = value;
    }
    public bool IgnoreTemperatureDamage
    {
        get => ignoreTemperatureDamage;
        set => ignoreTemperatureDamage = value;
    }

    [SerializeField] public float temperatureShiftRate = 10f;
    [SerializeField] public float safeTemperatureUpperLimit = 60f;
    [SerializeField] public float safeTemperatureLowerLimit = -100f;
    [SerializeField] public float tooHighTemperatureDamageMult = 1f;
    [SerializeField] public float tooLowTemperatureDamageMult = 1f;
    [SerializeField] public bool ignoreTemperatureDamage;
    public Player _localPlayer;
    public Gameplay.Damage.DamageType FireDamage;
    public Gameplay.Damage.DamageType FreezingDamage;

    public override void Awake()
    {
        base.Awake();
    }

    public override void OnUpdateAttribute()
    {
        base.OnUpdateAttribute();
        if (currentAtmosphericVolume is null) return;
        if (ignoreTemperatureDamage) return;
        var atmosphericAttribute = currentAtmosphericVolume.GetAtmosphericAttribute(AtmosphericAttributeName);
        var attribute = AttributeManager.GetAttribute(atmosphericAttribute.AtmosphericAttributeName);
        // MoveTowards never overshoots the target. For example, a rate of 10 and a frame of 0.02 s
        // give a step of 0.2, so 20 moving toward -50 becomes 19.8.
        attribute.SetValue(Mathf.MoveTowards(attribute.Value, atmosphericAttribute.Value, temperatureShiftRate * Time.deltaTime));
        var temperatureLevelNow = attribute.Value;
        // Both limits are exclusive, so a value of exactly 60 or exactly -100 counts as safe.
        bool tooHot = temperatureLevelNow > safeTemperatureUpperLimit;
        bool tooCold = temperatureLevelNow < safeTemperatureLowerLimit;

        // Once the warning time has passed, it is moved one sound-effect delay ahead of the
        // current time.
        if ((tooHot || tooCold) && Time.time >= _localPlayer.playerMusic.temperatureWarning)
        {
            _localPlayer.playerMusic.temperatureWarning = Time.time + Constants.cTemperatureSfxDelay;
        }

        if (tooHot)
        {
            // Damage per second equals the multiplier. With a multiplier of 1, half a second
            // outside the range deals 0.5 in total.
            var damageAmount = Time.deltaTime * tooHighTemperatureDamageMult;
            _localPlayer.SendFireDamageMessage(damageAmount, FireDamage);
            if (Time.time >= _localPlayer.playerMusic.temperatureWarning)
            {
                _localPlayer.playerMusic.temperatureWarning = Time.time + Constants.cTemperatureSfxDelay;
            }
        }
        else if (tooCold)
        {
            // Cold damage uses its own multiplier and damage type, and applies only when the
            // character is not too hot.
            var damageAmount = Time.deltaTime * tooLowTemperatureDamageMult;
            _localPlayer.SendFreezeDamageMessage(damageAmount, FreezingDamage);
            if (Time.time >= _localPlayer.playerMusic.temperatureWarning)
            {
                _localPlayer.playerMusic.temperatureWarning = Time.time + Constants.cTemperatureSfxDelay;
            }
        }
    }

    public float GetCurrentTemperature()
    {
        var attribute = AttributeManager.GetAttribute(AtmosphericAttributeName);
        return attribute.Value;
    }
}
