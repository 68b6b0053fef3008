using FMODUnity;
using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// The project's front to the sound engine: one-shot sounds attached to an object, sounds on the
/// local player's ship, and pooled audio sources started from code.
/// </summary>
public partial class AudioManager
{
    /// <summary>
    /// Sounds that play on the local player's ship (at the origin while there is none).
    /// </summary>
    public static readonly ShipSounds OnPlayerShip = new ShipSounds();

    public static void PlayOneShotAttached(EventReference eventReference, GameObject target)
    {
        if (target == null)
        {
            RuntimeManager.PlayOneShot(eventReference);
            return;
        }
        RuntimeManager.PlayOneShotAttached(eventReference, target);
    }

    public static void Play(AudioSource source)
    {
        if (source != null)
        {
            source.Play();
        }
    }

    /// <summary>
    /// Plays one-shot sounds attached to the local player's ship.
    /// </summary>
    public class ShipSounds
    {
        public void PlayOneShot(EventReference eventReference)
        {
            var ship = PlayerControlledShip.LocalPlayerShip;
            PlayOneShotAttached(eventReference, ship != null ? ship.gameObject : null);
        }

        public void PlayOneShot(string path)
        {
            PlayOneShot(new EventReference { Path = path });
        }
    }
}
