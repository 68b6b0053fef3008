/*
 * Relays thruster booster state over Photon: the RequestChangeState RPC re-broadcasts a state to
 * every client, where ChangeLocalState applies it to the booster. The component disables itself in
 * single-player or coop and sends no data in OnPhotonSerializeView.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using Photon.Pun;

namespace SYSALIN.Ship.Modules
{
	[RequireComponent(typeof(ThrusterBooster))]
	public class ThrusterBoosterPun : MonoBehaviourPun, IPunObservable
	{
		public ThrusterBooster _thrusterBooster;
		
		/************************************************************************************************************/

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
		{
			if(PlayerLocalObjectsProvider.IsSinglePlayer || PlayerLocalObjectsProvider.IsCoop)
			{
				enabled= false;
			}
		}
        
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			if (stream.IsWriting == true)
			{
				// nem kell serializacio
			}
			else
			{
				// nem kell serializacio
			}
			
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[PunRPC]
		public void RequestChangeState(ThrusterBoosterState state)
		{
			photonView.RPC(nameof(ChangeLocalState), RpcTarget.All, state);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[PunRPC]
		public void SetChargedImmediate()
		{
			// Both RPC handlers act only when the booster reference is set and the booster is
			// transmitting power; otherwise the call does nothing.
			if(null != _thrusterBooster && _thrusterBooster.TransmitPower)
			{
				_thrusterBooster.SetChargedImmediate();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[PunRPC]
		public void ChangeLocalState(ThrusterBoosterState state)
		{
			if(null != _thrusterBooster && _thrusterBooster.TransmitPower)
			{
				_thrusterBooster.State = state;
			}
		}
	}
}
