/*
 * Base class that turns accumulated damage into defect activations across every DefectSystem
 * registered with it. Systems add and remove themselves through RegisterSystem and
 * UnregisterSystem, and subclasses feed _defectDamage. RandomizeTarget picks an inactive defect
 * and spends one DefectBaseDamageRequired of that damage, and TryActivateTargetDefect then
 * activates the pick. GetDamagableDefects and GetActiveDefects refill one shared list, so each
 * call overwrites the previous result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Network;
using Cinemachine;
using SYSALIN.Ship.Repair;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.Defects
{
	public abstract partial class DefectDamageController : MonoBehaviour
	{
		[Tooltip("The is the damage that must be taken for a defect to spawn. Everytime that damage is accumulated the" +
		         " next defect will spawn/increment. Lower means more defects, higher means less.")]
		public float DefectBaseDamageRequired = 50.0f;

		public readonly AutoUnsubscribeCollection _listeners = new();
		public readonly List<DefectSystem> _defectSystems = new();

		public Defect _targetDefect;
		/// <summary>
		/// Damage banked toward the next activation. RandomizeTarget never drives it below 0.
		/// </summary>
		public float _defectDamage;
		/// <summary>
		/// Shared buffer returned by GetDamagableDefects and GetActiveDefects. Copy it before
		/// calling either method again if both results are needed.
		/// </summary>
		public readonly List<Defect> _validDefects = new();
		public readonly List<Defect> _validSystemDefects = new();
		public readonly List<Defect> _inactiveSystemDefects = new();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
			this.RandomizeTarget();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void OnDestroy()
		{
			this._listeners.Dispose();
			this._defectSystems.Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterSystem(DefectSystem defectSystem)
		{
			this._defectSystems.Add(defectSystem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnregisterSystem(DefectSystem defectSystem)
		{
			this._defectSystems.Remove(defectSystem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RandomizeTarget()
		{
			// Damage is spent only when a candidate exists. Example: 120 banked with 50 required
			// leaves 70, and 30 banked leaves 0.
			if (this.GetDamagableDefects().TryRandomElement(out this._targetDefect))
			{
				this._defectDamage = Mathf.Clamp(
					this._defectDamage - this.DefectBaseDamageRequired,
					0.0f,
					Mathf.Infinity);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void TryActivateTargetDefect()
		{
			// Capped at 20 tries, so the loop ends even if every pick turns out to be active.
			int attempts = 0;
			while (attempts < 20)
			{
				attempts++;
				this.RandomizeTarget();

				if (this._targetDefect is null)
				{
					// can happen if there are no valid defects to activate
					return;
				}

				if (this._targetDefect.HasBeenActivated)
				{
					// defect has already been escalated, should be removed from valid defects
					continue;
				}

				this._targetDefect.StartDefectRepair();
				return;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<Defect> GetDamagableDefects()
		{
			this._validDefects.Clear();

			foreach (var system in this._defectSystems)
			{
				foreach (var defect in system.AvailableDefects)
				{
					if (defect.HasBeenActivated)
					{
						continue;
					}

					this._validDefects.Add(defect);
				}
			}

			return this._validDefects;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<Defect> GetActiveDefects()
		{
			this._validDefects.Clear();
			foreach (var system in this._defectSystems)
			{
				foreach (var defect in system.AvailableDefects)
				{
					if (!defect.HasBeenActivated)
					{
						continue;
					}

					this._validDefects.Add(defect);
				}
			}

			return this._validDefects;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ActivateRandomDefect()
		{
			// A random inactive defect is drawn only to find a system that still has one. That
			// system then activates a random inactive defect of its own and ignores its
			// maxDefectAmount.
			this.GetDamagableDefects();

			if (!this._validDefects.TryRandomElement(out var d))
			{
				return;
			}

			foreach (var system in this._defectSystems)
			{
				if (system.AvailableDefects.Contains(d))
				{
					system.ActivateRandomDefect(true);
					return;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DeactivateRandomDefect()
		{
			this.GetActiveDefects();

			if (!this._validDefects.TryRandomElement(out var d))
			{
				return;
			}

			foreach (var system in this._defectSystems)
			{
				if (system.AvailableDefects.Contains(d))
				{
					// FireEvent leaves the defect's stage and activation as they are. It resends
					// the current stage and raises the system's events.
					system.FireEvent(d);
					return;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FixAll()
		{
			foreach (var defectSystem in this._defectSystems)
			{
				foreach (var defect in defectSystem.ActiveDefects)
				{
					// Each OnCrypticSuccess lowers the defect one stage. A defect at stage 2 takes
					// three calls, raising each stage's Repaired event on the way down and the
					// defect-wide one at the end.
					while (defect.HasBeenActivated)
					{
						defect.OnCrypticSuccess(defect.cryptic);
					}
				}
			}
		}



		[MethodImpl(MethodImplOptions.NoInlining)]
		public IReadOnlyList<DefectSystem> GetDefectSystems()
		{
			return this._defectSystems;
		}
	}
}
