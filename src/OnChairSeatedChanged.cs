/*
 * Turns a chair's seated-change callback into separate occupied and freed UnityEvents. Both
 * handlers attach to the same callback, and each checks whether the chair currently has a valid
 * sitting actor, so exactly one of the two events fires per change. Start subscribes and OnDestroy
 * unsubscribes, in both cases only when the module's snap zone holds a ChairSnapZonable.
 */
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using UnityEngine;
using UnityEngine.Events;

public class OnChairSeatedChanged : MonoBehaviour
{
    [SerializeField] public UnityEvent onChairOccupied;
    [SerializeField] public UnityEvent onChairFreed;
    
    public readonly AutoUnsubscribeCollection _listeners = new();
    public CellModule? _module;
    
    public void Start()
    {
        _module = GetComponent<CellModule>();
        if (_module.snapZone.innerController is ChairSnapZonable c)
        {
            c.chair.onActorSeatedChange += OnChairOccupied;
            c.chair.onActorSeatedChange += OnChairFreed;
        }
    }

    public void OnChairOccupied(ChairBase chair)
    {
        if(chair.SittingActor.IsValid)
            onChairOccupied.Invoke();
    }
    public void OnChairFreed(ChairBase chair)
    {
        if(!chair.SittingActor.IsValid)
            onChairFreed.Invoke();
    }
    
    public void OnDestroy()
    {
        _listeners.Dispose();
        if (_module.snapZone.innerController is ChairSnapZonable c)
        {
            c.chair.onActorSeatedChange -= OnChairOccupied;
            c.chair.onActorSeatedChange -= OnChairFreed;
        }
    }
}
