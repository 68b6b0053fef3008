/*
 * Holds the settings for a sniper NPC's lock-on charge effect: a lens flare, a charge sound with a
 * named parameter, and a curve-scaled object. It also refers to the specialist NPC, its guidance
 * effect and its sniper attack behaviour, and keeps delay, timer, started and default-scale state.
 */
using System.Runtime.CompilerServices;
using Gameplay.NPC.AI;
using UnityEngine;

namespace VFX.Weapons
{
    public class SniperLockOnEffect : MonoBehaviour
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

        [SerializeField]
        public NpcAI specialist;

        [SerializeField]
        public ProjectileLaserGuideEffect guidanceEffect;

        public BehSniperAttack sniperBehaviour;

        public float _delay;

        public bool _effectStarted;

        public float _timer;

        public Vector3 _defaultScale;
    }
}
