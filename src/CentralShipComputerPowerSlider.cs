/*
 * Draws the central ship computer's power slider through the module's TotalPowerUsageSlider, and
 * isUsage chooses between showing usage and showing total power. isUsage is forced on in the
 * hangar. The slider is redrawn in Start, on disable and in UpdatePower, and while the component
 * is enabled, subscriptions also redraw it whenever the module's state or its power category usage
 * changes. Global power on/off changes either add power usage or add power to the module. The
 * amount comes from the shield cell products scaled by a fixed level when a shield module exists,
 * and is zero otherwise.
 */
using SYSALIN.Ship.Modules;
using UnityEngine;

using SYSALIN.Network;
using SYSALIN.Ship;
using System;

public class CentralShipComputerPowerSlider : MonoBehaviour
{
    public const int TEMP_StartingPower = 8;

    public float openAngle;

    public float offset;

    public bool isUsage;

    public readonly AutoUnsubscribeCollection listeners = new();
    public CentralShipComputerModule myModule;

    public void Awake()
    {
        // Awake runs before OnEnable and Start, so this hangar check is settled before any slider
        // draw reads isUsage.
        if (GameManager.InHangar())
        {
            isUsage = true;
        }
    }

    public void OnDisable()
    {
        myModule?.TotalPowerUsageSlider(null, 0, 1, isUsage, offset);
        listeners.ClearSubscriptions();
    }

    public void OnEnable()
    {
        // Subscribed on each enable, as OnDisable clears every subscription.
        ShipNetworkAuthorityController.OnPowerStateChange += OnPowerStateChange;
        listeners.Add(() => ShipNetworkAuthorityController.OnPowerStateChange -= OnPowerStateChange);
        // myModule is dereferenced here with no null check, unlike in Start and OnDisable, so it
        // must be assigned before this component is enabled.
        listeners.Subscribe(myModule.PowerCategory.UsageChanged.On(OnGridPowerStateUpdated));
        listeners.Subscribe(myModule.OnModuleStateUpdated.Do(() =>
        {
            // Redraws from 360 degrees to openAngle each time the module reports a state update.
            myModule.TotalPowerUsageSlider(
                startingAngle: 360f,
                endingAngle: openAngle,
                ignoreTotalPower: isUsage,
                offset: offset);
        }));
    }

    public void Start()
    {
        myModule?.TotalPowerUsageSlider(null, 0, 1, isUsage, offset);
    }

    public void OnGridPowerStateUpdated(float used, float available)
    {
        myModule.TotalPowerUsageSlider(360, 120f, !isUsage);
    }

    public void OnPowerStateChange(bool isOn)
    {
        //adjust power after changes
        if (isUsage)
            myModule.AddPowerUsage(myModule.ShieldModule ? myModule.ShieldCellPowerProducts.Multiply(SYSALIN.Ship.Modules.Lookup.PowerProducts.CENTRAL_POWER_LEVEL_3).Accumulative() : Pairs.Power.ZERO);
        else
            myModule.AddPower(myModule.ShieldModule ? myModule.ShieldCellPowerProducts.Multiply(SYSALIN.Ship.Modules.Lookup.PowerProducts.CENTRAL_POWER_LEVEL_3).Accumulative() : Pairs.Power.ZERO);
    }

    public void UpdatePower()
    {
        myModule?.TotalPowerUsageSlider(null, 0, 1, isUsage, offset);
    }
}
