/*
 * Plays one-shot FMOD events through AudioManager, each tied to a game object: the warp-in event
 * to this component's own object, and the death event to the object of the spacecraft passed in.
 */
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using FMODUnity;
using UnityEngine;

public class ShipAudioController : MonoBehaviour
{
    public EventReference _warpInAudioEventReference;
    public EventReference _deathAudioEventReference;
    public void Awake()
    {
    }
    public void WarpIn()
    {
        AudioManager.PlayOneShotAttached(_warpInAudioEventReference, gameObject);
    }

    public void Death(SpaceCraft deadSpaceCraft)
    {
        AudioManager.PlayOneShotAttached(_deathAudioEventReference, deadSpaceCraft.gameObject);
    }
}
