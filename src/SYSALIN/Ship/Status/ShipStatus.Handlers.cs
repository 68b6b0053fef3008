using System;
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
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

        // The factory's resource counts go out under the name the resource events listen to.
        var factory = ship != null ? ship.GetComponentInChildren<Gameplay.Factory.CarryableFactoryLogic>() : null;
        if (factory != null)
        {
            foreach (var inventory in new[] { factory.titaniumInventory, factory.biomassInventory, factory.circuitInventory, factory.polymerInventory })
            {
                var counter = inventory.slots[0].ItemCount;
                Action<int> relay = amount =>
                {
                    mb.Raise("onResourceChange", amount);
                    vb.Raise((ship.Unit, "onResourceChange"), amount);
                };
                counter.Changed += relay;
                _busListeners.autoUnsubscribe.Add(() => counter.Changed -= relay);
            }
        }
    }
}
