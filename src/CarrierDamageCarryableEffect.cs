/*
 * While the linked carryable is carried, a repeating scheduled event deals damage to the local
 * player, and dropping it removes that event. Awake subscribes to the carryable's carried and
 * dropped events and OnDestroy unsubscribes, so carryable must be assigned before Awake runs. The
 * scheduler handle is the only shared state: carrying sets it and StopDamageEvent clears it.
 */
using SYSALIN.Game;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Space;
using Gameplay;
using Gameplay.Carryables;
using Gameplay.Damage;
using UnityEngine;

public class CarrierDamageCarryableEffect : MonoBehaviour
{
    [SerializeField]
    public CarryableObject carryable;
    
    [SerializeField] public float damagePerSecond;
    [SerializeField] public float timeBetweenDamageInstances;
    [SerializeField] public DamageType damageType;
    
    public RepeatEventScheduler.RepeatEventHandle damagingEventHandle;

    public void Awake()
    {
        carryable.OnCarried += OnCarryableCarried;
        carryable.OnDropped += OnCarryableDropped;
    }

    public void OnDestroy()
    {
        carryable.OnCarried -= OnCarryableCarried;
        carryable.OnDropped -= OnCarryableDropped;
    }

    public void OnCarryableCarried(ICarrier carrier)
    {
        // The value handed to the scheduler with the event is damagePerSecond times the interval,
        // e.g. 10 per second every 0.5 s gives 5.
        float damagePerInstance = damagePerSecond * timeBetweenDamageInstances;
        damagingEventHandle = RepeatEventScheduler.Instance.AddRepeatEvent(DamagePlayer, timeBetweenDamageInstances, damagePerInstance);
    }

    public void OnCarryableDropped(ICarrier carrier)
    {
        StopDamageEvent();
    }
    
    public void StopDamageEvent()
    {
        // The null check lets StopDamageEvent run when nothing is scheduled, and clearing the
        // handle keeps a second call from removing it again.
        if (damagingEventHandle != null)
        {
            RepeatEventScheduler.Instance.RemoveFromSchedule(damagingEventHandle);
            damagingEventHandle = null;
        }
    }

    public void DamagePlayer()
    {
        // Damage is sent only when the carrier's last known site resolves to an orbit object; the
        // amount is the carryable's ConsumePowerPerSecond times that object's DistancePower, with
        // the object's network id as source.
        if (OrbitObjectResolverPal.Default.TryResolveSpaceObject(carryable.LastKnownCarrierSite.SpObj, out OrbitObject orbitobject))
            NetworkEvents.DealDamageToLocal(new UnidentifiedEventData(orbitobject.NetworkId, PlayerSpaceCraft.LocalPossession, damageType, carryable.ConsumePowerPerSecond * orbitobject.DistancePower, 0, 0));
    }
}
