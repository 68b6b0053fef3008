using System.Runtime.CompilerServices;
using Photon.Pun;

namespace Gameplay.Atmosphere
{
	/// <summary>
	/// Mirrors the room atmosphere table over Photon; nothing is written, and reading re-applies
	/// the locally held pairs.
	/// </summary>
	public class AtmospherePun : MonoBehaviourPunSync
	{
		[UnityEngine.SerializeField] public Atmosphere atmosphere;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Reset()
		{
			this.atmosphere = this.gameObject.GetComponent<Atmosphere>();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteData(PhotonStream stream, bool requestFullSync)
		{
			
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ReadData(PhotonStream stream, double sendTime)
		{
			// Each pair goes through SetAtmosphereValues, so rooms outside this atmosphere's
			// collection are logged and skipped.
			SYSALIN.Ship.DictionarySerializable<Room, AtmosphereValues> dict = this.atmosphere.RoomAtmospheres;
			for (int i = 0; i < dict.Pairs.Count; i++)
			{
				this.atmosphere.SetAtmosphereValues(dict.Pairs[i].Key, dict.Pairs[i].Value);
			}
		}
	}
}
