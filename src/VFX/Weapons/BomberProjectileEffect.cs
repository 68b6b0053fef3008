/*
 * Holds the settings for a bomber projectile's charge effect: a lens flare manipulator, a charge
 * sound with a named parameter, and an object scaled along a curve. It also keeps delay, timer,
 * started and default-scale state.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace VFX.Weapons
{
    public class BomberProjectileEffect : MonoBehaviour
    {
        [SerializeField]
        public LensFlareManipulator flareManipulator;

        [SerializeField]
        public FMODUnity.StudioEventEmitter chargeSound;

        [SerializeField]
        public Transform scaledObject;

        [SerializeField]
        public AnimationCurve scaleCurve;

        [SerializeField]
        public string audioChargeParamId;

        public float _delay;

        public bool _effectStarted;

        public float _timer;

        public Vector3 _defaultScale;
    }
}
