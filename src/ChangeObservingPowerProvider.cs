/*
 * Maps a boolean state from its ChangeObservingObject base onto a power provider: UpdateState
 * passes onState for true and offState for false to Provider.SetPowerState, so by default true
 * powers it and false does not.
 */
using Code.Utilities;
using Code.Utilities.Attributes;
using Gameplay.Power;
using Gameplay.SpacePlatforms;
using UnityEngine;
using UnityEngine.Serialization;

public class ChangeObservingPowerProvider : ChangeObservingObject
{
    public PowerProvider Provider;
    [SerializeField] [BoolToggleButtons("Do Not Provide Power", "Provide Power")]
    public bool onState = true;
    [SerializeField] [BoolToggleButtons("Do Not Provide Power", "Provide Power")]
    public bool offState = false;

    public override void UpdateState(bool newState)
    {
        Provider.SetPowerState(newState ? onState : offState);
    }

    public override string ToString()
    {
        return $"On-State: {onState.ToString()} Off-State: {offState.ToString()}";
    }
}
