/*
 * A networked object: its Photon view and id, its ownership, a destroy-request flag, and destroy
 * calls.
 */
using ResourceAssets;

namespace SYSALIN.Utils
{
	public partial interface ICloneStarObject : ISelfReferencingResourceAsset
	{
		int ViewID { get; }
		Photon.Pun.PhotonView photonView { get; }
		bool IsMine { get; }
		bool DestroyRequested { get; set; }
		void Destroy();
		void TriggerDestroyEffects();
	}
}
