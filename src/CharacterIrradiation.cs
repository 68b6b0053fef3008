/*
 * Sets the rates of the character's Irradiation attribute from the atmosphere's irradiation level
 * each time the tracker refreshes.
 */
using SYSALIN.Game.Player;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Network;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Hull;
using Gameplay.Atmosphere;
using Opsive.Shared.Events;
using Opsive.Shared.StateSystem;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Inventory;
using Opsive.UltimateCharacterController.Traits;
using UnityEngine;
using Opsive.UltimateCharacterController.Utility;
using DamageType = Gameplay.Damage.DamageType;

public class CharacterIrradiation : CharacterAtmosphericAttribute
{
    public float AtmosphereIrradiationIntakeMultiplier;

    public Player _player;
    public DamageType DamageType;
    public override string AtmosphericAttributeName => "Irradiation";

    public override void Awake()
    {
        base.Awake();

        // Runs once at wake so the attribute has its limits and rates before the first scheduled
        // update, using whatever AtmosphereData the tracker holds at that moment.
        OnUpdateAttribute();
    }

    public override void OnUpdateAttribute()
    {
        var atmosphere = AtmosphereTracker.AtmosphereData;
        float irradiationSpeed = atmosphere.Irradiation * AtmosphereIrradiationIntakeMultiplier * 1.0f;
        AttributeManager.GetAttribute("Irradiation").MaxSpeed = 100.0f;
        AttributeManager.GetAttribute("Irradiation").MaxValue = 100.0f;
        // RecoverRate always gets the magnitude. Irradiation 2 with multiplier 0.5 gives speed 1
        // and rate 1. Irradiation -4 gives speed -2, rate 2, plus a one-second RecoverDelay.
        if (irradiationSpeed < 0)
        {
            AttributeManager.GetAttribute("Irradiation").RecoverRate = irradiationSpeed * - 1.0f;
            AttributeManager.GetAttribute("Irradiation").RecoverDelay = 1.0f;
            AttributeManager.GetAttribute("Irradiation").AutoUpdate = true;
        }
        else if (irradiationSpeed >= 0)
        {
            AttributeManager.GetAttribute("Irradiation").RecoverRate = irradiationSpeed;
            // A neutral atmosphere, with speed about zero, turns auto update off; the negative
            // branch always keeps it on.
            AttributeManager.GetAttribute("Irradiation").AutoUpdate = !Mathf.Approximately(irradiationSpeed, 0.0f);
        }

    }

    public void Irradiate(float amount)
    {
        // Does nothing when the attribute was not found at wake.
        CharacterAttribute?.Start(amount);
    }

}
