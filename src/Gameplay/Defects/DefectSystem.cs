/*
 * Groups a set of defects, caps how many may be active and keeps clients in step with the master.
 * Awake or AddAvailableDefect wires each defect's OnStateChanged to FireEvent. On the master
 * client, FireEvent sends the defect's list index and stage to the other clients by RPC, and
 * receivers apply them through NotifyDefectStage. Start and OnDestroy register and unregister the
 * system with its DefectDamageController, which picks defects across all registered systems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Ship;
using SYSALIN.Ship.Repair;
using Cinemachine;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Defects
{
	public partial class DefectSystem : MonoBehaviourPunSync
	{
		public Action<Defect> OnDefectStateChanged;

		[FormerlySerializedAs("availableDefects")]
		public List<Defect> AvailableDefects;
		public int maxDefectAmount;
		public bool EscalateOnFail = true;
		[SerializeField] public DefectDamageController defectDamageController;

		/// <summary>
		/// Filtered lazily on each enumeration, so results follow HasBeenActivated at the moment
		/// they are read. The counts below walk the whole list.
		/// </summary>
		public IEnumerable<Defect> ActiveDefects
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				foreach (var defect in this.AvailableDefects)
				{
					if (defect.HasBeenActivated)
					{
						yield return defect;
					}
				}
			}
		}

		public IEnumerable<Defect> InactiveDefects
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				foreach (var defect in this.AvailableDefects)
				{
					if (!defect.HasBeenActivated)
					{
						yield return defect;
					}
				}
			}
		}

		public int ActiveDefectAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this.ActiveDefects.Count();
		}

		public int InActiveDefectAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this.InactiveDefects.Count();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Awake()
		{
			foreach (var defect in this.AvailableDefects)
			{
				// Assignment, not +=, so a defect held by two systems reports only to the one that
				// wired it last.
				defect.OnStateChanged = this.FireEvent;
				defect.CrypticSolved += () =>
				{
					this.OnCrypticSolved(defect);
				};
				defect.CrypticFailed += () =>
				{
					this.OnCrypticFailed(defect);
				};
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
			if (this.defectDamageController is not null)
			{
				this.defectDamageController.RegisterSystem(this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDestroy()
		{
			if (this.defectDamageController is not null)
			{
				this.defectDamageController.UnregisterSystem(this);
			}

			foreach (var defect in this.AvailableDefects)
			{
				defect.OnStateChanged = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnCrypticSolved(Defect defect)
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnCrypticFailed(Defect defect)
		{
			// With EscalateOnFail off, a failure is also routed to the solved handler.
			if (!this.EscalateOnFail)
			{
				this.OnCrypticSolved(defect);
			}
		}

		[PunRPC]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void NotifyDefectStage(int defectIndex, int stage)
		{
			// The indices come from another client. IndexOf yields -1 for a defect not in the
			// sender's list, and this check drops that along with any stage outside the defect's
			// range.
			if (defectIndex < 0 || defectIndex >= this.AvailableDefects.Count)
			{
				return;
			}

			if (this.AvailableDefects[defectIndex] is Defect defect)
			{
				if (stage < 0 || stage >= defect.StageCount)
				{
					return;
				}

				// SetDefectStage raises OnStateChanged, which calls FireEvent here as well. On a
				// non-master client that only raises the local events, so the RPC doesn't echo
				// back.
				defect.SetDefectStage(stage);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddAvailableDefect(Defect defect)
		{
			// Adding a defect already in the list adds a second entry and subscribes its handlers
			// again.
			this.AvailableDefects.Add(defect);
			defect.OnStateChanged = this.FireEvent;
			defect.CrypticSolved += () =>
			{
				this.OnCrypticSolved(defect);
			};
			defect.CrypticFailed += () =>
			{
				this.OnCrypticFailed(defect);
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteData(PhotonStream stream, bool requestFullSync = false)
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ReadData(PhotonStream stream, double sendTime)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FireEvent(Defect d)
		{
			if (PhotonNetwork.IsMasterClient)
			{
				// The defect is identified by its list index, so every client's AvailableDefects
				// must hold the same defects in the same order.
				this.photonView.RPC(nameof(this.NotifyDefectStage), RpcTarget.Others, this.AvailableDefects.IndexOf(d), d.activeStageIndex);
			}

			this.OnDefectStateChanged?.Invoke(d);
			this.RaiseDefectEvents(d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ActivateRandomDefect(bool overrideMaxDefectAmount)
		{
			// Example: with maxDefectAmount 2 and 2 already active, nothing is added unless
			// overridden.
			if (overrideMaxDefectAmount || this.ActiveDefectAmount < this.maxDefectAmount)
			{
				var inactive = this.InactiveDefects;

				// InactiveDefects is enumerated twice here, once to count and once to pick.
				if (inactive.Count() > 0 && inactive.TryRandomElement(out var d))
				{
					d.StartDefectRepair();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return $"{this.gameObject.name}: Defects ({this.ActiveDefectAmount}/{this.AvailableDefects.Count})";
		}
	}
}
