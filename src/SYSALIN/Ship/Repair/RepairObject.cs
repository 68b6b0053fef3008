/*
 * One repair point on the ship. SetBroken marks it broken and enables its clicker, and
 * ClickedRepairStart spends CirclineOre from the local ship storage to start the CrypticCore
 * repair. NotifyBroken raises Repaired on every state change. When the object is fixed, it also
 * counts a performed repair and raises RepairPerformed, and that count drives Progress and
 * IsRepaired.
 */
using System;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Profile;
using SYSALIN.Ship.Object;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SYSALIN.Ship.Repair {
	public class RepairObject : MonoBehaviour {
		private Action _repaired;
		[SerializeField] public UnityEvent demolished;
		[SerializeField] public UnityEvent repaired;
		[SerializeField] public Transform repairIconPosition;
		[SerializeField] public ClickerInteractable clicker;
		[SerializeField] public CrypticCore cryptic;
		[SerializeField] public HullBreachPun _hullBreachPun;

		public bool _hasRequirement;
		public string _requirementMessage;
		public AbstractCloneStarObject _target;
		public bool _isBroken;
		
		public event Action Repaired {
			add => _repaired += value;
			remove => _repaired -= value;
		}

		public AbstractCloneStarObject Target {
			get => _target;
			set => _target = value;
		}

		public bool IsBroken {
			get => _isBroken;
			set => _isBroken = value;
		}
		
		public void SetBroken( bool state, bool notify = true)
		{
			IsBroken = state;
			// The clicker is on only while broken, so a repair can be started only then.
			clicker.enabled = state;

			if( notify ) {
				NotifyBroken(state);
			}
		}
		
		public void Initialize( AbstractCloneStarObject target) {
			_target = target;
		}

		public void OnCrypticSuccess(CrypticCore obj) {
			Destroy( _target.gameObject );
		}

		/// <summary>
		/// Without the shuttle in the hangar bay, the click does nothing. With no CirclineOre
		/// entry, or when consuming fails, the cryptic reports failure. The ore cost depends on the
		/// local upgrade flag, which is also handed to the cryptic before the repair starts.
		/// </summary>
		public void ClickedRepairStart() {
			if( !_hullBreachPun.IsShuttleInSpaceHangarBay() ) {
				return;
			}
			var resourceStorage = _hullBreachPun.CurrentPlayerShip.LocalSpaceStorage;
			if( !resourceStorage.TryGetExistingResourceData(ResourceType.CirclineOre, out var resourceData) ) {
				cryptic.OnFailure();
				return;
			}
			var isUpgraded = _hullBreachPun.GetLocalCircuteOreUpgraded();
			if( resourceData.TryConsume(_hullBreachPun.GetCirculeOreRequired(isUpgraded)) ) {
				cryptic._circuteOreUpgraded = isUpgraded;
				// When the profile is not an OpsiveProfileList, the cryptic keeps whatever player
				// controller it already had.
				var profile = PhotonBackendManager.PlayerProfile as OpsiveProfileList;
				if( profile is not null ) {
					cryptic.playerController = profile.GetActivePlayerController();
				}
				cryptic.StartRepair();
			} else {
				cryptic.OnFailure();
			}
		}

		public void NotifyBroken( bool broken)
		{
			// Repaired is raised whether the object broke or was fixed.
			_repaired?.Invoke();
			if (!broken)
			{
				// A finished repair task counts towards the breach's requirement.
				performedCount++;
				_repairPerformed?.Invoke();
			}
		}

		/// <summary>
		/// Repair tasks that close this repair, and how many are done.
		/// </summary>
		public int requiredCount = 1;
		public int performedCount;

		private Action _repairPerformed;
		public event Action RepairPerformed
		{
			add => _repairPerformed += value;
			remove => _repairPerformed -= value;
		}

		/// <summary>
		/// Share of repairs done, e.g. 2 of 3 is about 0.67. A required count of zero or less reads
		/// as 1, and extra repairs push the value above 1.
		/// </summary>
		public float Progress => requiredCount <= 0 ? 1f : (float)performedCount / requiredCount;

		public bool IsRepaired => performedCount >= requiredCount;

		public void SetRequirement(string message) {
			_hasRequirement = true;
			_requirementMessage = message;
		}

		public void ClearRequirement() {
			_hasRequirement = false;
			_requirementMessage = null;
		}

	}
}
