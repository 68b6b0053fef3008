using System.Collections.Generic;
using Gameplay.Defects;
using Gameplay.Loot;
using Gameplay.Power;
using SYSALIN.Client.Player.Interactions;
using UI.Ping;

/// <summary>
/// What a composite wreck's nodes brought with them: loot locations, defects, interactables, pingable
/// items, power parts (joined to the wreck's power system when not joined yet) and the hardware amount that sets the
/// aggro of its orbit objects.
/// </summary>
public class SpawnedPlatformContents
{
    public readonly CompositeSpacePlatform Platform;
    public readonly PowerSystem PowerBay;
    public readonly PingableItemCollection PingCollection;
    public float HardwareAmount;
    public readonly List<LootSpawnLocation> LootSpawnLocations = new List<LootSpawnLocation>();
    public readonly List<Defect> Defects = new List<Defect>();
    public readonly List<AbstractInteractable> Interactables = new List<AbstractInteractable>();
    public readonly List<PingableItem> PingableItems = new List<PingableItem>();
    public readonly List<PowerPropagator> Propagators = new List<PowerPropagator>();
    public readonly List<PowerProvider> Providers = new List<PowerProvider>();

    public SpawnedPlatformContents(CompositeSpacePlatform platform)
    {
        Platform = platform;
        PowerBay = platform.GetComponentInChildren<PowerSystem>(true);
        PingCollection = platform.GetComponent<PingableItemCollection>();
    }

    public void AddAmount(float amount) => HardwareAmount += amount;

    public SpawnedPlatformContents WithLocation(LootSpawnLocation location)
    {
        if (!LootSpawnLocations.Contains(location))
            LootSpawnLocations.Add(location);
        return this;
    }

    public void Track(Defect defect)
    {
        if (!Defects.Contains(defect))
            Defects.Add(defect);
    }

    public List<AbstractInteractable> GetInteractables() => Interactables;

    /// <summary>The wreck's pingable collection's items when it has one, so pings find them by index.</summary>
    public List<PingableItem> GetPingableItems() =>
        PingCollection ? PingCollection.items ??= new List<PingableItem>() : PingableItems;

    public void AddPropagator(PowerPropagator propagator)
    {
        Propagators.Add(propagator);
        if (PowerBay && propagator.ConnectedToSystem == null)
            propagator.ConnectToPowerSystem(PowerBay);
    }

    public void AddProvider(PowerProvider provider)
    {
        Providers.Add(provider);
        if (PowerBay && provider.ConnectedToSystem == null)
            provider.ConnectToSystem(PowerBay);
    }
}
