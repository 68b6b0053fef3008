/*
 * Charges while the trigger is held and fires one shot scaled by the charge, either on release or,
 * optionally, after the weapon has sat at full charge. FixedUpdate raises chargeAmount by
 * ChargeGainSpeed per second while charging and moves it back toward MinCharge otherwise. TryFire
 * shoots only if CanFire allows it, and always ends charging.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Gameplay.CompositeWeapons
{
	public partial class WeaponFeederChargeUp : WeaponFeederBase
	{
		public System.Collections.Generic.List<ParticleSystem> OnStartChargeUpEffect = new System.Collections.Generic.List<ParticleSystem>();
		public System.Collections.Generic.List<ParticleSystem> OnChargeUpEffect = new System.Collections.Generic.List<ParticleSystem>();

		public UnityEvent<bool, int> OnChargeUpAndFire;

		public float ChargeGainSpeed = 1;
		
		public float MinCharge = 0;
		public float MaxCharge = 1;
		
		[FormerlySerializedAs("DischargeAfterMaxDuration")]
		[SerializeField]
		public bool autoDischargePastMaxCharge;
		[FormerlySerializedAs("MaxChargeDuration")]
		[SerializeField]
		public float dischargeDelay;
		
		public bool isCharging;
		
		public float chargeAmount = 0;
		
		public bool maxChargeReached;
		
		public float autoDischargeTime;

		public float ChargeAmount => chargeAmount;
		public float ChargeAmountNormalized => (chargeAmount-MinCharge)/(MaxCharge - MinCharge); 

		public override void FixedUpdate()
		{
			base.FixedUpdate();

			if (isCharging)
			{
				// At speed 1 and a 0.02 s step, charging from 0 to 1 takes 50 steps. Reaching
				// MaxCharge raises OnChargeUpAndFire(false, 0) once.
				if (chargeAmount < MaxCharge)
					chargeAmount += ChargeGainSpeed * Time.fixedDeltaTime;
				else
				{
					chargeAmount = MaxCharge;
					if (maxChargeReached == false)
					{
						OnChargeUpAndFire?.Invoke(false, 0);
						maxChargeReached = true;
					}

					if (autoDischargePastMaxCharge)
					{
						// autoDischargeTime is set in StartShoot, so the delay counts from the
						// trigger press, not from reaching full charge.
						if (Time.time - autoDischargeTime >= dischargeDelay)
						{
							TryFire();
						}
					}
				}
			}
			else
			{
				if (chargeAmount < MinCharge)
				{
					chargeAmount += ChargeGainSpeed * Time.fixedDeltaTime;
				}
				else if (chargeAmount > MinCharge)
				{
					chargeAmount -= ChargeGainSpeed * Time.fixedDeltaTime;
				}
				else
				{
					chargeAmount = MinCharge;
				}
			}
		}

		public override void StartShoot()
		{
			isCharging = true;
			autoDischargeTime = Time.time;
		}

		public void TryFire()
		{
			if (CanFire)
			{
				// The power is the rounded charge: 0.6 gives 1 and 0.4 gives 0. When CanFire is
				// false, the charge is kept and then drains back toward MinCharge.
				OnChargeUpAndFire?.Invoke(true, Mathf.RoundToInt(chargeAmount));
				Shoot(chargeAmount);
				chargeAmount = MinCharge;
			}
			isCharging = false;
			maxChargeReached = false;
		}

		public override void StopShoot()
		{
			TryFire();
		}
	}
}
