/*
 * Connects glow-ball transforms to the charge level of a WeaponFeederChargeUp found on this object
 * or a parent. Start records the first ball's local scale as the default and subscribes
 * OnChargedGlowBallEffect to the feeder's charge updates, which deliver a float charge.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.CompositeWeapons.Effects
{
    public class ChargeRayGlowBallVisualiser : MonoBehaviour
    {
        public Vector3 _defaultGlowBallScale;
        [SerializeField] public Transform[] glowBalls;
        [SerializeField] public AnimationCurve glowCurve;

        public WeaponFeederChargeUp _chargeUpFeeder;
        public GameObject _glowBallGameObject;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // With an empty array the default scale stays at its zero default.
            if (glowBalls.Length > 0)
            {
                _defaultGlowBallScale = glowBalls[0].localScale;
            }

            _chargeUpFeeder = GetComponentInParent<WeaponFeederChargeUp>();
            _chargeUpFeeder.OnChargeUpdated.AddListener(OnChargedGlowBallEffect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChargedGlowBallEffect(float charge)
        {
        }

    }
}
