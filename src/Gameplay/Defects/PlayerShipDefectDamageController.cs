/*
 * Feeds ship hull damage into the defect damage bank, scaling it up as hull health falls, and
 * activates defects once enough has built up. Damage arrives through the ship's DamageReceived
 * event. Activation runs only on the master client and is paced by activeDefectCooldown, which
 * Update counts down there.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Network;
using Gameplay.Damage;
using SYSALIN.Ship.Repair;
using SYSALIN.Space;
using UnityEngine;
using SYSALIN.Ship;
using Photon.Pun;

namespace Gameplay.Defects
{
	public class PlayerShipDefectDamageController : DefectDamageController, IPunObservable
	{
		[Tooltip("As the Ship's hull deteriorates, the Damage inflicted on Defects escalates. So a ship in poor condition," +
		         " has Defects that escalate quicker." +
		         " This is the lower multiplier, meaning how much damage is going into defects at normal health")]
		public float MinDefectDamageMultiplier = 1.0f;

		[Tooltip("As the Ship's hull deteriorates, the Damage inflicted on Defects escalates. So a ship in poor condition," +
		         " has Defects that escalate quicker. This is the upper value, meaning how much damage defects take once the" +
		         " ship's fraction of health reaches the MaxDamageAtShipHealthFraction value")]
		public float MaxDefectDamageMultiplier = 4.0f;

		[Tooltip("The maximum damage the ship can take, as a fraction of its health")]
		public float MaxDamageAtShipHealthFraction = 0.2f;

		public float DefectActivationCooldown;

		/// <summary>
		/// Seconds left before another activation. It may go below 0 in Update and is clamped on
		/// the next hit.
		/// </summary>
		public float activeDefectCooldown;

		[SerializeField] public PlayerControlledShip playerShip;
		
		public HullDamageController _hullDamageController;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Reset()
		{
			this.playerShip = this.GetComponent<PlayerControlledShip>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Awake()
		{
			// Needs playerShip assigned before Awake runs; in the editor, Reset fills it from the
			// same object.
			this._hullDamageController = this.playerShip.HullDamageController;
			this.playerShip.DamageReceived += this.OnDamageReceived;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Update()
		{
			if (PhotonNetwork.IsMasterClient)
			{
				this.activeDefectCooldown -= Time.deltaTime;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDamageReceived(float damage, Vector3 hitPosition, OrbitObject source, DamageType damageType)
		{
			// Example with Min 1, Max 4 and fraction 0.2: at full hull the multiplier is 1. At 60%
			// hull, InverseLerp gives 0.5 and the multiplier is 2.5, so 10 damage banks 25. At or
			// below 20% hull it is 4.
			float defectMultiplier = Mathf.Lerp(
				this.MaxDefectDamageMultiplier,
				this.MinDefectDamageMultiplier,
				Mathf.InverseLerp(
					this.MaxDamageAtShipHealthFraction,
					1.0f,
					this._hullDamageController.State.HpFraction));

			this._defectDamage += damage * defectMultiplier;

			if (this._defectDamage >= this.DefectBaseDamageRequired)
			{
				this.activeDefectCooldown = Mathf.Max(this.activeDefectCooldown, 0);
				while (this._defectDamage >= this.DefectBaseDamageRequired)
				{
					// The cooldown is bypassed once inactive defects number at least
					// DefectBaseDamageRequired / 25, for example 2 when 50 is required.
					if (this.activeDefectCooldown <= 0.0f || this.GetDamagableDefects().Count >= this.DefectBaseDamageRequired / 25)
					{
						float damageBefore = this._defectDamage;
						this.TryActivateTargetDefect();

						// Each activation pushes the cooldown out, so several activations from one
						// hit stack their cooldowns.
						this.activeDefectCooldown += this.DefectActivationCooldown;

						// No damage spent means no defect was picked, or this is not the master
						// client, so another pass would make no progress.
						if (this._defectDamage >= damageBefore)
						{
							break;
						}
					}
					else
					{
						// beak if cooldown not finished
						break;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void TryActivateTargetDefect()
		{
			if (PhotonNetwork.IsMasterClient)
			{
				base.TryActivateTargetDefect();
			}
		}

		/// <summary>
		/// The stages reached by the active defects, added up: a defect at its third stage counts
		/// three.
		/// </summary>
		public int DefectStackCount()
		{
			int count = 0;
			foreach (Defect defect in this.GetActiveDefects())
			{
				// Stage indices are zero-based. Example: active defects at indices 0 and 2 give 1
				// + 3 = 4.
				count += defect.activeStageIndex + 1;
			}
			return count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public float GetHullHealthFraction()
		{
			return this._hullDamageController.State.HpFraction;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
		}
	}
}
