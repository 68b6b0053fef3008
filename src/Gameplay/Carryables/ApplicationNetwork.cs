using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;

namespace Gameplay.Carryables
{
	/// <summary>
	/// Sends the carryable handshake's requests and answers as Photon events to the host. The data
	/// arrives as an array of the sending actor and the payload.
	/// </summary>
	public class ApplicationNetwork
	{
		public static readonly ApplicationNetwork Instance = new ApplicationNetwork();

		public void SendToMaster(byte eventCode, int senderActor, object payload)
		{
			var options = new RaiseEventOptions { Receivers = ReceiverGroup.MasterClient };
			PhotonNetwork.RaiseEvent(eventCode, new object[] { senderActor, payload }, options, SendOptions.SendReliable);
		}
	}
}
