/*
 * Photon sync component kept beside a HullDamageController; Reset fills the reference from the
 * same object, and its write and read hooks send and read nothing.
 */
using ExitGames.Client.Photon;
using Photon.Pun;

namespace SYSALIN.Ship.Repair {
	public class HullDamageControllerPun : MonoBehaviourPunSync {
		[UnityEngine.SerializeField] public HullDamageController hullDamageController;

		public void Reset() {
			hullDamageController = GetComponent<HullDamageController>();
		}

		public override void WriteData( PhotonStream stream, bool requestFullSync = false) {
            
		}

		public override void ReadData( PhotonStream stream, double sendTime) {
            
		}
	}
}
