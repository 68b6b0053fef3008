using System;
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Status;

/// <summary>
/// The ship's happenings that status events listen to, passed on from the view and model buses
/// while the status is enabled.
/// </summary>
public partial class ShipStatus : IGravityScoopHandlers, INearSunOrbitHandlers, IRadiationPulseOrbitHandlers, IDoorEventHandlers
{
    public event Action ScoopFull;
    public event Action UnloadedSalvageItem;
    public event Action ArrivedAtSun;
    public event Action<int> NearSunTemperatureWarning;
    public event Action<bool> ArrivedAtRadiation;
    public event Action<bool> RadiationBuildupWarning;
    public event Action<AbstractDoor> DoorOpened;
    public event Action<AbstractDoor> DoorClosed;

    public readonly AutoUnsubscribeCollection _busListeners = new AutoUnsubscribeCollection();
    public bool _listeningToBuses;

    public void OnEnable()
    {
        ListenToBuses();
    }

    public void Start()
    {
        // The buses may wake after this status; a second try once every Awake has run.
        ListenToBuses();
    }

    public void OnDisable()
    {
        _busListeners.UnsubscribeAll();
        _listeningToBuses = false;
    }

    /// <summary>
    /// Subscribes to the buses once both exist; does nothing while already listening.
    /// </summary>
    public void ListenToBuses()
    {
        if (_listeningToBuses)
        {
            return;
        }

        var vb = ViewEventBus.Instance != null ? ViewEventBus.Instance : FindObjectOfType<ViewEventBus>();
        var mb = FindObjectOfType<ModelEventBus>();
        if (vb == null || mb == null)
        {
            return;
        }

        _listeningToBuses = true;
        vb.OnGravityScoopFull?.Subscribe(() => ScoopFull?.Invoke(), _busListeners);
        vb.OnGravityScoopItemRetrieved?.Subscribe(() => UnloadedSalvageItem?.Invoke(), _busListeners);
        vb.OnNearSunArrivalWarning?.Subscribe(() => ArrivedAtSun?.Invoke(), _busListeners);
        vb.OnNearSunTemperatureWarning?.Subscribe(index => NearSunTemperatureWarning?.Invoke(index), _busListeners);
        vb.OnRadiationPulseArrivalWarning?.Subscribe(() => ArrivedAtRadiation?.Invoke(true), _busListeners);
        vb.OnRadiationPulseArrivalBuildup?.Subscribe(() => RadiationBuildupWarning?.Invoke(true), _busListeners);
        mb.OnDoorOpened?.Subscribe(door => DoorOpened?.Invoke(door), _busListeners);
        mb.OnDoorClosed?.Subscribe(door => DoorClosed?.Invoke(door), _busListeners);

        // The ship's hit points go out on both buses under the name the hull events listen to.
        var ship = OwnerShip;
        if (ship != null)
        {
            Action<SYSALIN.Space.IDamageable, float> relay = (damaged, hitPoints) =>
            {
                mb.Raise(HitpointsValue.VIEW_HIT_POINTS_CHANGED, damaged, hitPoints);
                vb.Raise(HitpointsValue.VIEW_HIT_POINTS_CHANGED, damaged, hitPoints);
            };
            ship.OnHitPointsChanged += relay;
            _busListeners.autoUnsubscribe.Add(() => ship.OnHitPointsChanged -= relay);
        }

        // The factory's resource counts and the ship's stored resources go out with their type
        // under the name the resource events listen to; polymer has no resource type.
        if (ship != null)
        {
            Action<ResourceType, int> relay = (type, amount) =>
            {
                mb.Raise("onResourceChange", type, amount);
                vb.Raise((ship.Unit, "onResourceChange"), type, amount);
            };
            var storage = ship.LocalSpaceStorage;
            storage.ResourceChanged += relay;
            _busListeners.autoUnsubscribe.Add(() => storage.ResourceChanged -= relay);

            var factory = ship.GetComponentInChildren<Gameplay.Factory.CarryableFactoryLogic>();
            if (factory != null)
            {
                foreach (var (type, inventory) in new[] { (ResourceType.Alloys, factory.titaniumInventory),
                    (ResourceType.Biomass, factory.biomassInventory), (ResourceType.Tech, factory.circuitInventory) })
                {
                    var counter = inventory.slots[0].ItemCount;
                    Action<int> countRelay = amount => relay(type, amount);
                    counter.Changed += countRelay;
                    _busListeners.autoUnsubscribe.Add(() => counter.Changed -= countRelay);
                }
            }
        }
    }
}
