/*
 * Drives a projectile barrel's visual feedback from the feeder it is paired with. Init runs the
 * base setup, then wires listeners for the first matching feeder kind: charge-up, spin-up,
 * continuous or beam. Those listeners play and stop particle effects, power diodes and show or
 * hide the beam renderers. The Update methods and BarrelUpdate push normalized spin, charge and
 * recoil values through C# actions. Lazily created UnityEvent properties relay those actions, and
 * a recoil tracker kicks on each fire and decays over time.
 */
using System;
using SYSALIN.Client.Ship.Views;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.CompositeWeapons
{
	public partial class WeaponBarrelProjectile : WeaponBarrelBase
	{
		public Action<float> OnRecoilChanged;

		public Action OnSpinUpStart;
		public Action<float> OnSpinUpChanged;
		public Action OnSpinUpEnd;

		public Action<float> OnChargeUpChanged;

		[SerializeField]
		public WeaponFeederContinous _continuousFireFeeder;
		[SerializeField]
		public Diode continuousDelayDiode;

		[SerializeField]
		public WeaponFeederSpinUp _spinUpFeeder;
		[SerializeField]
		public LocalRotateOverTime spinBarrel;
		[SerializeField]
		public float spinSpeedMultiplier;
		[SerializeField]
		public float spinJitter;
		[SerializeField]
		public AnimationCurve spinUpCurve;

		public bool _spinUpEventTriggered;
		
		[SerializeField]
		public float _maxSpinSpeed;
		[SerializeField]
		public float _jitter;
		
		[SerializeField]
		public WeaponFeederChargeUp _chargeUpFeeder;
		[SerializeField]
		public Diode[] chargeUpDiodes;
		
		[SerializeField]
		public WeaponFeederBeam _beamFeeder;

		/// <summary>
		/// The beam's line and its volume, hidden while the beam is off.
		/// </summary>
		[SerializeField]
		public LineRenderer LinearBeam;
		[SerializeField]
		public Renderer VolumeBeam;

		/// <summary>
		/// Particles whose speed follows the spin when there is no spinning barrel.
		/// </summary>
		[SerializeField]
		public ParticleSystem _spinningParticles;

		/// <summary>
		/// Kicks back on every shot and settles at RecoverPerSecond.
		/// </summary>
		public class RecoilTracker
		{
			public float KickPerShot = 1f;
			public float RecoverPerSecond = 4f;
			private float recoil;
			private float lastUpdate;

			/// <summary>
			/// Each read decays the value linearly and clamps it at 0, so the getter changes state.
			/// A recoil of 3 read 0.5 s later at 4 per second gives 1; read 1 s later, it gives 0.
			/// </summary>
			public float Recoil
			{
				get
				{
					recoil = Mathf.Max(0f, recoil - (Time.time - lastUpdate) * RecoverPerSecond);
					lastUpdate = Time.time;
					return recoil;
				}
			}

			/// <summary>
			/// Decays the value to now before adding. From 0, two kicks 0.1 s apart give 1, then 1
			/// - 0.4 + 1 = 1.6.
			/// </summary>
			public void Kick()
			{
				recoil = Recoil + KickPerShot;
			}
		}

		private RecoilTracker _barrelMover;

		/// <summary>
		/// The tracker is created on first read and hooked to OnFire at that moment. If OnFire is
		/// null then, Kick is never added, because later reads find the tracker already built.
		/// </summary>
		public RecoilTracker barrelMover
		{
			get
			{
				if (_barrelMover == null)
				{
					_barrelMover = new RecoilTracker();
					OnFire?.AddListener(_barrelMover.Kick);
				}
				return _barrelMover;
			}
		}

		private UnityEngine.Events.UnityEvent onSpinupStarted;
		private UnityEngine.Events.UnityEvent<float> onSpinupUpdated;
		private UnityEngine.Events.UnityEvent onSpinupEnded;
		private UnityEngine.Events.UnityEvent<float> onChargeupUpdated;

		/// <summary>
		/// The spin and charge notices as events for the barrel's effects; they follow the
		/// OnSpinUpStart, OnSpinUpChanged, OnSpinUpEnd and OnChargeUpChanged actions.
		/// </summary>
		public UnityEngine.Events.UnityEvent OnSpinupStarted
		{
			get
			{
				// Each event is created on first read and subscribed to its action at that point.
				// It therefore relays only notices raised after something first asks for it.
				if (onSpinupStarted == null)
				{
					onSpinupStarted = new UnityEngine.Events.UnityEvent();
					OnSpinUpStart += onSpinupStarted.Invoke;
				}
				return onSpinupStarted;
			}
		}

		public UnityEngine.Events.UnityEvent<float> OnSpinupUpdated
		{
			get
			{
				if (onSpinupUpdated == null)
				{
					onSpinupUpdated = new UnityEngine.Events.UnityEvent<float>();
					OnSpinUpChanged += onSpinupUpdated.Invoke;
				}
				return onSpinupUpdated;
			}
		}

		public UnityEngine.Events.UnityEvent OnSpinupEnded
		{
			get
			{
				if (onSpinupEnded == null)
				{
					onSpinupEnded = new UnityEngine.Events.UnityEvent();
					OnSpinUpEnd += onSpinupEnded.Invoke;
				}
				return onSpinupEnded;
			}
		}

		public UnityEngine.Events.UnityEvent<float> OnChargeupUpdated
		{
			get
			{
				if (onChargeupUpdated == null)
				{
					onChargeupUpdated = new UnityEngine.Events.UnityEvent<float>();
					OnChargeUpChanged += onChargeupUpdated.Invoke;
				}
				return onChargeupUpdated;
			}
		}

		/// <summary>
		/// Firing at this barrel starting and stopping: its engage and disengage events.
		/// </summary>
		public UnityEngine.Events.UnityEvent OnFireStarted => OnFireEngaged;

		public UnityEngine.Events.UnityEvent OnFireStopped => OnFireDissengage;

		public void StartSpinUpEffect()
		{
			// Acts as the listener for the spin-up feeder's OnStartSpinUp, and plays the effects
			// that SetupSpinUpEffects stopped.
			foreach (var effect in SpinUpFeeder.ShootingWhileSpinningBeginEffect)
			{
				effect.Play();
			}

			OnSpinUpStart?.Invoke();
		}

		public LocalRotateOverTime SpinBarrel => spinBarrel;
		public WeaponFeederContinous ContinuousFireFeeder => _continuousFireFeeder;
		public WeaponFeederChargeUp ChargeUpFeeder => _chargeUpFeeder;
		public WeaponFeederSpinUp SpinUpFeeder => _spinUpFeeder;
		public WeaponFeederBeam BeamFeeder => _beamFeeder;

		public override void Init(CompositeWeaponModule module, WeaponFeederBase feeder)
		{
			try
			{
				// Only the first matching feeder type is wired. Any exception, whether from the
				// base setup or a missing reference during wiring, is logged, and the rest of the
				// setup is skipped.
				base.Init(module, feeder);
			
				if (feeder is WeaponFeederChargeUp)
				{
					SetUpChargeUpEffects();
				}
				else if(feeder is WeaponFeederSpinUp)
				{
					SetupSpinUpEffects();
				}
				else if(feeder is WeaponFeederContinous)
				{
					SetupContinuousEffects();
				}
				else if(feeder is WeaponFeederBeam)
				{
					SetupBeamEffects();
				}
			
			}
			catch (Exception e)
			{
				Debug.LogError($"Weapon Prototype: {this} is missing component: {e.Message}");
			}
		}

		public void SetupSpinUpEffects()
		{
			// The effects are stopped first so they play only once spin-up starts.
			foreach (var effect in SpinUpFeeder.ShootingWhileSpinningBeginEffect)
			{
				effect.Stop();
			}

			SpinUpFeeder.OnStartSpinUp?.AddListener(StartSpinUpEffect);

			// The spinning barrel turns about (0, 0, 1).
			spinBarrel.SetRotationAxis(new Vector3(0, 0, 1));
		}
		
		
		public void UpdateSpinUpEffects()
		{
			if (SpinUpFeeder.IsSpinningUp)
			{
				// The spin fraction is (current + min) / (max + min). With min 0, max 10 and
				// current 5 it is 0.5; with min 2, max 10 and current 4 it is 6 / 12 = 0.5.
				OnSpinUpChanged?.Invoke((SpinUpFeeder.CurrentSpinUp + SpinUpFeeder.SpinUpMin) /
				                        (SpinUpFeeder.SpinUpMax + SpinUpFeeder.SpinUpMin));

				if (spinBarrel != null)
				{
					// The curve maps that fraction to a speed factor. The second multiplier adds a
					// fresh random jitter within ±spinJitter on every call.
					spinBarrel.OffsetRotationSpeedMultiplier = spinUpCurve.Evaluate(
						((_spinUpFeeder.CurrentSpinUp + _spinUpFeeder.SpinUpMin) /
						 (_spinUpFeeder.SpinUpMax + _spinUpFeeder.SpinUpMin))) * spinSpeedMultiplier;

					_maxSpinSpeed = spinBarrel.OffsetRotationSpeedMultiplier;

					_jitter = UnityEngine.Random.Range(-spinJitter, spinJitter);

					spinBarrel.OffsetRotationSpeedMultiplier_2 = spinBarrel.OffsetRotationSpeedMultiplier + _jitter;
				}
				else
				{
					// Without a spinning barrel, the particles' playback speed takes the raw
					// fraction instead.
					if (_spinningParticles != null)
					{
						_spinningParticles.playbackSpeed =
							(_spinUpFeeder.CurrentSpinUp + _spinUpFeeder.SpinUpMin)
							/ (_spinUpFeeder.SpinUpMax +
							   _spinUpFeeder.SpinUpMin);
					}
				}
			}

			// OnSpinUpEnd fires once per stop: the flag is set after it fires and cleared when
			// spinning resumes. The flag starts false, so the first call made while idle also
			// fires it.
			if (SpinUpFeeder.IsSpinningUp == false && !_spinUpEventTriggered)
			{
				OnSpinUpEnd?.Invoke();
				_spinUpEventTriggered = true;
			}

			if (SpinUpFeeder.IsSpinningUp == true && _spinUpEventTriggered)
				_spinUpEventTriggered = false;
		}

		public void SetupBeamEffects()
		{
			// OnMaxFire gets two listeners. This one hides the beam and stops the stop-effect
			// particles; the later one powers the delay diode on.
			BeamFeeder.OnMaxFire?.AddListener(delegate
			{
				if (LinearBeam)
				{
					LinearBeam.endWidth = 0;
					LinearBeam.startWidth = 0;
					LinearBeam.enabled = false;
				}

				if (VolumeBeam)
				{
					VolumeBeam.enabled = false;
				}

				foreach (var effect in BeamFeeder.OnStopContinuousFireEffect)
				{
					effect.Stop();
				}
			});
			
			BeamFeeder.OnStartShootEffect.AddListener(delegate
			{
				if (LinearBeam)
				{
					// The width comes from the projectile settings, or 0.1 when none are set. The
					// renderer checks use Unity's bool conversion, which also skips destroyed
					// objects.
					LinearBeam.endWidth = BeamFeeder.ProjectileFab?.Width ?? 0.1f;
					LinearBeam.startWidth = BeamFeeder.ProjectileFab?.Width ?? 0.1f;
					LinearBeam.enabled = true;
				}

				if (VolumeBeam)
				{
					VolumeBeam.enabled = true;
				}

				foreach (var effect in BeamFeeder.OnStartContinuousFireEffect)
				{
					effect.Play();
				}
			});
			
			BeamFeeder.OnStopShootEffect.AddListener(delegate
			{
				if (LinearBeam)
				{
					LinearBeam.endWidth = 0;
					LinearBeam.startWidth = 0;
					LinearBeam.enabled = false;
				}

				if (VolumeBeam)
				{
					VolumeBeam.enabled = false;
				}
				
				foreach (var effect in BeamFeeder.OnStopContinuousFireEffect)
				{
					effect.Stop();
				}
			});
			
			// The delay diode stays lit from the duration limit until the post-fire delay passes,
			// when this listener turns it off.
			BeamFeeder.OnPostFireRecover?.AddListener(delegate
			{
				continuousDelayDiode.TurnPowerOff();
			});
			
			BeamFeeder.OnMaxFire?.AddListener(delegate
			{
				continuousDelayDiode.TurnPowerOn();
			});
		}
		public void SetupContinuousEffects()
		{
			// Continuous feeders reuse the same diode pattern with null checks, but at max fire
			// they stop the start-effect list.
			ContinuousFireFeeder.OnMaxFire.AddListener(delegate
			{
				if (continuousDelayDiode)
					continuousDelayDiode.TurnPowerOn();

				foreach (var effect in ContinuousFireFeeder.OnStartContinuousFireEffect)
				{
					effect.Stop();
				}
			});
			
			ContinuousFireFeeder.OnPostFireRecover.AddListener(delegate
			{
				if (continuousDelayDiode)
					continuousDelayDiode.TurnPowerOff();
			});
		}
		
		
		public void UpdateBeamEffects()
		{
		}

		public void UpdateContinuousEffects()
		{
			
		}

		public void SetUpChargeUpEffects()
		{
			// WeaponFeederChargeUp sends false with power 0 when full charge is reached, which
			// stops the charge effects and lights the diodes. It sends true with the rounded
			// charge on firing, which stops every effect and turns the diodes off. A power of 1 or
			// more with false would play the charge effects instead.
			ChargeUpFeeder.OnChargeUpAndFire.AddListener(delegate(bool isFiring, int power)
			{
				if (isFiring == false)
				{
					if (power >= 1)
					{
						foreach (var effect in _chargeUpFeeder.OnChargeUpEffect)
						{
							effect.Play();
						}
					}
					else
					{
						foreach (var effect in _chargeUpFeeder.OnChargeUpEffect)
						{
							effect.Stop();
						}
					}

					foreach (var diode in chargeUpDiodes)
					{
						diode.TurnPowerOn();
					}
				}
				else
				{
					foreach (var effect in _chargeUpFeeder.OnChargeUpEffect)
					{
						effect.Stop();
					}
					
					foreach (var effect in _chargeUpFeeder.OnStartChargeUpEffect)
					{
						effect.Stop();
					}
					
					foreach (var diode in chargeUpDiodes)
					{
						diode.TurnPowerOff();
					}
				}
			});
		}
		
		
		public void UpdateChargeUpEffects()
		{
			// ChargeAmountNormalized is (charge - min) / (max - min), so a charge of 0.25 in a 0
			// to 1 range gives 0.25.
			OnChargeUpChanged?.Invoke(ChargeUpFeeder.ChargeAmountNormalized);
		}

		public override void BarrelUpdate(float deltaTime)
		{
			// Reading Recoil also decays it, and the first call creates the tracker and subscribes
			// it to OnFire.
			OnRecoilChanged?.Invoke(barrelMover.Recoil);
		}

		public void SetupRecoilEffect(float value)
		{
		}

	}
}
