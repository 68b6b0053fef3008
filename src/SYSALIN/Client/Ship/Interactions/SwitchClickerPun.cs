/*
 * Pairs a SwitchClicker with a Photon PhotonView on one GameObject, with both required through
 * RequireComponent.
 */
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
	[RequireComponent(typeof(SwitchClicker))]
	[RequireComponent(typeof(PhotonView))]
	public class SwitchClickerPun : MonoBehaviourPun
	{
		public SwitchClicker _switchClicker;
		public bool _localStateStarted;
	}
}
