/*
 * Each frame, maps the weapon pivot's smoothed rotation speed through moveAudioCurve and sends the
 * result to the FMOD emitter's "Weapon_RotationSpeed" parameter.
 */
using FMOD.Studio;
using Gameplay.CompositeWeapons;
using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators.Weapons
{
    public class WeaponRotationAudio : MonoBehaviour
    {
        [SerializeField] public AnimationCurve moveAudioCurve;
        [SerializeField] public FMODUnity.StudioEventEmitter movementAudioEmitter;
        [SerializeField] public WeaponPivot weaponPivot;

        public void Update()
        {
            UpdateMovementAudio();
        }

        public void UpdateMovementAudio()
        {
            // The absolute value lets both turning directions give the same sound; for example,
            // speeds of -2 and 2 read the curve at 2.
            movementAudioEmitter.SetParameter("Weapon_RotationSpeed", moveAudioCurve.Evaluate(Mathf.Abs(weaponPivot.smoothedDampeningRotationSpeed)));
        }
    }
}
