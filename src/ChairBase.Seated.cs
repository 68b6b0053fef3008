using System;
using System.Collections.Generic;
using UnityEngine.Events;

public abstract partial class ChairBase
{
    private bool? seatedFromEvents;

    private readonly Dictionary<Action<ChairBase>, (UnityAction occupied, UnityAction freed)> seatedHandlers =
        new Dictionary<Action<ChairBase>, (UnityAction occupied, UnityAction freed)>();

    /// <summary>
    /// Who sits in the chair; valid while someone does.
    /// </summary>
    public SeatedActor SittingActor => new SeatedActor(seatedFromEvents ?? (this is TakeoverChair chair && chair.HasOccupant));

    /// <summary>
    /// Raised with the chair when someone sits down in it or gets up; SittingActor tells which.
    /// Only takeover chairs report it (through their occupied and freed events).
    /// </summary>
    public event Action<ChairBase> onActorSeatedChange
    {
        add
        {
            if (value == null || !(this is TakeoverChair chair) || seatedHandlers.ContainsKey(value))
            {
                return;
            }
            UnityAction occupied = () =>
            {
                seatedFromEvents = true;
                value(this);
            };
            UnityAction freed = () =>
            {
                seatedFromEvents = false;
                value(this);
            };
            (chair.OnChairOccupied ??= new UnityEvent()).AddListener(occupied);
            (chair.OnChairFreed ??= new UnityEvent()).AddListener(freed);
            seatedHandlers[value] = (occupied, freed);
        }
        remove
        {
            if (value == null || !(this is TakeoverChair chair) || !seatedHandlers.TryGetValue(value, out var handlers))
            {
                return;
            }
            chair.OnChairOccupied?.RemoveListener(handlers.occupied);
            chair.OnChairFreed?.RemoveListener(handlers.freed);
            seatedHandlers.Remove(value);
        }
    }
}

/// <summary>
/// The actor seated in a chair, as far as the chair knows: whether there is one.
/// </summary>
public readonly struct SeatedActor
{
    public SeatedActor(bool isValid)
    {
        IsValid = isValid;
    }

    public bool IsValid { get; }
}
