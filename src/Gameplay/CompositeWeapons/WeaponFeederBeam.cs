/*
 * Fires a beam each physics step while the trigger is held, with an optional limit on how long it
 * can fire before a forced recovery delay. StartShoot and StopShoot only set flags. FixedUpdate
 * calls TryShoot, which checks the delay, readiness, trigger and duration limit, in that order,
 * before calling Shoot.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
	public class WeaponFeederBeam : WeaponFeederBase
	{
		/// <summary>
		/// Set while the trigger asks the beam to fire.
		/// </summary>
		[System.NonSerialized]
		public bool _shouldFire;

		/// <summary>
		/// The beam's look: its width.
		/// </summary>
		public BeamProjectileSettings ProjectileFab;

		public UnityEvent OnStartShootEffect = new UnityEvent();
		public UnityEvent OnStopShootEffect = new UnityEvent();
		public System.Collections.Generic.List<ParticleSystem> OnStartContinuousFireEffect = new System.Collections.Generic.List<ParticleSystem>();
		public System.Collections.Generic.List<ParticleSystem> OnStopContinuousFireEffect = new System.Collections.Generic.List<ParticleSystem>();

		public UnityEvent OnMaxFire;
		public UnityEvent OnPostFireRecover;

		public float fireCooldown;

		public bool ContinuosFirePostFireDelay;

		public float ContinuousFirePostFireDelay;

		public bool LimitContinuosFireDuration;

		public float ContinuousFireMaxFireDuration;

		public bool _readyToFire;

		public float _postFireDelayTimer;

		public float _maxFireTimer;

		public bool _postFireEventTriggered;

		public bool HasPostDelayIsPassed => _postFireDelayTimer >= ContinuousFirePostFireDelay;

		public override void StartShoot()
		{
			_shouldFire = true;
		}

		public override void StopShoot()
		{
			_shouldFire = false;
			_maxFireTimer = 0;
		}

		public override void FixedUpdate()
		{
			base.FixedUpdate();
			TryShoot();
		}

		public void TryShoot(bool singleShot = false)
		{
			if (ContinuosFirePostFireDelay)
			{
				// While the delay runs, each step adds fixedDeltaTime and nothing fires. Once the
				// delay has passed, OnPostFireRecover is raised once.
				if (HasPostDelayIsPassed == false)
				{
					_postFireDelayTimer += Time.fixedDeltaTime;
					return;
				}
				else
				{
					if (!_postFireEventTriggered)
					{
						OnPostFireRecover?.Invoke();
						_postFireEventTriggered = true;
					}
				}
			}

			if (_readyToFire == false)
				return;


			if (_shouldFire == false)
				return;

			if (LimitContinuosFireDuration)
			{
				// With a 0.02 s step and a 1 s limit, firing lasts 50 steps before OnMaxFire
				// restarts the delay. Only StopShoot zeroes this timer, so a held trigger hits the
				// limit again right after the delay.
				_maxFireTimer += Time.fixedDeltaTime;
				if (_maxFireTimer >= ContinuousFireMaxFireDuration)
				{
					OnMaxFire?.Invoke();
					_postFireDelayTimer = 0;
					_postFireEventTriggered = false;
					return;
				}
			}

			if (singleShot)
			{
				base.TryShoot(singleShot);
				_shouldFire = false;
			}
			else if (CanFire)
			{
				Shoot();
			}
		}
	}
}
