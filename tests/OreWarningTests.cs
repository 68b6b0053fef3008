/*
 * Builds an offline ship holding 6 circline ore, with a fabricator, a notification controller
 * whose only event watches ore going down, and a hull breach with a repair. The test then checks
 * that the ship log gains nothing when fabricator biomass changes. It also checks that the log
 * gains exactly the ore message when a repair is started. Entries are counted after two frames, so
 * only lines written by these two actions are compared.
 */
using System.Collections.Generic;
using Photon.Pun;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Repair;
using SYSALIN.Ship.Status;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs of the ship and space part (sysalin-ship-space-game), each through its mended
/// gap, from its entry.
/// </summary>
[Collection("Engine")]
public class OreWarningTests
{
    /// <summary>
    /// Creates a named object under the given parent, so the fabricator, notifications and breach
    /// all sit in the ship's hierarchy.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    // Job 21: ore the crew spends on a repair reaches the ore warning; biomass falling does not.
    [Fact]
    public void OreSpentOnARepairWritesTheOreWarningAndBiomassDoesNot()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var buses = new GameObject("Buses");
        buses.AddComponent<SYSALIN.Network.ModelEventBus>();
        buses.AddComponent<SYSALIN.Client.ViewEventBus>();
        var shipObject = new GameObject("Player ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        ship.LocalSpaceStorage.Resources[ResourceType.CirclineOre] = new ShipResourceData { Amount = 6 };
        shipObject.AddComponent<ShipStatus>();
        var factory = Child(shipObject, "Fabricator").AddComponent<Gameplay.Factory.CarryableFactoryLogic>();
        var oreEvent = ScriptableObject.CreateInstance<ShipResourceEvent>();
        oreEvent.resourceType = ResourceType.CirclineOre;
        oreEvent.changeDirection = ShipResourceEvent.ChangeDirection.Down;
        oreEvent.useThresholds = ShipResourceEvent.Thresholds.Above;
        oreEvent.upperThreshold = 5;
        oreEvent.savedAmount = 50;
        oreEvent.maxFrequency = 0;
        oreEvent.logEvent = true;
        oreEvent.logMessage = "Ore running low";
        var collection = ScriptableObject.CreateInstance<ShipStatusEventCollection>();
        collection.EventDefinitions = new AbstractShipStatusEvent[] { oreEvent };
        var controllerObject = Child(shipObject, "Notifications");
        // The controller object is inactive while its event collection is assigned, so it starts
        // with the collection already set.
        controllerObject.SetActive(false);
        controllerObject.AddComponent<ShipStatusNotificationController>().eventCollection = collection;
        controllerObject.SetActive(true);
        var breachObject = Child(shipObject, "Breach");
        var repair = breachObject.AddComponent<RepairObject>();
        repair._hullBreachPun = breachObject.AddComponent<HullBreachPun>();
        var hold = breachObject.AddComponent<Code.Gameplay.Cryptics.CrypticHold>();
        hold.HoldProfileData = ScriptableObject.CreateInstance<Code.Gameplay.Cryptics.CrypticHoldProfileData>();
        hold.HoldProfileData.Profile = new Code.Gameplay.Cryptics.CrypticHoldProfile();
        repair.cryptic = hold;
        shipObject.SetActive(true);
        Engine.RunFrames(2);
        int before = ShipLogUtilities.Entries.Count;

        // Changing the biomass slot count must leave the log untouched, because the only event
        // listens to ore.
        factory.biomassInventory.slots[0].ItemCount.Value = 3;
        Assert.Equal(before, ShipLogUtilities.Entries.Count);

        repair.ClickedRepairStart();
        // Starting the repair spends 2 of the 6 units and leaves 4, and this fall is what must
        // write the single warning.
        Assert.Equal(4, ship.LocalSpaceStorage.Resources[ResourceType.CirclineOre].Amount);
        // GetRange takes only the entries added since before, and Assert.Single requires exactly
        // one of them.
        Assert.Equal("Ore running low", Assert.Single(ShipLogUtilities.Entries.GetRange(before, ShipLogUtilities.Entries.Count - before)));
    }
}
