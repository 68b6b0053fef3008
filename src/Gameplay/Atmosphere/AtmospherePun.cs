/*
 * Only pressure, temperature and oxygen of each entry cross the network; fields such as
 * Irradiation or the draft are not sent.
 */
using System.Runtime.CompilerServices;
using Photon.Pun;

namespace Gameplay.Atmosphere
{
	/// <summary>
	/// Mirrors the room atmosphere table over Photon: the owner writes each room's values by the
	/// room's index in the collection, and reading applies them.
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
			SYSALIN.Ship.DictionarySerializable<Room, AtmosphereValues> dict = this.atmosphere.RoomAtmospheres;
			Room[] rooms = this.atmosphere.RoomCollectionParent.GetComponent<RoomCollection>().Rooms;
			stream.SendNext(dict.Pairs.Count);
			foreach (var pair in dict.Pairs)
			{
				// IndexOf gives -1 for a room that is not in the collection's array, and the
				// reader then discards that entry. The send order here (index, pressure,
				// temperature, oxygen) must match ReadData.
				stream.SendNext(System.Array.IndexOf(rooms, pair.Key));
				stream.SendNext(pair.Value.Pressure);
				stream.SendNext(pair.Value.Temperature);
				stream.SendNext(pair.Value.Oxygen);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ReadData(PhotonStream stream, double sendTime)
		{
			SYSALIN.Ship.DictionarySerializable<Room, AtmosphereValues> dict = this.atmosphere.RoomAtmospheres;
			Room[] rooms = this.atmosphere.RoomCollectionParent.GetComponent<RoomCollection>().Rooms;
			int count = (int)stream.ReceiveNext();
			for (int i = 0; i < count; i++)
			{
				int index = (int)stream.ReceiveNext();
				// Each entry is read in full before the range check, so the stream stays aligned
				// when an index is discarded. A received room's other fields start from their
				// defaults.
				var values = new AtmosphereValues { Pressure = (float)stream.ReceiveNext(), Temperature = (float)stream.ReceiveNext(), Oxygen = (float)stream.ReceiveNext() };
				if (index >= 0 && index < rooms.Length)
				{
					dict[rooms[index]] = values;
				}
			}
			// Every entry, received or not, goes back through SetAtmosphereValues, which logs an
			// error for rooms outside this atmosphere's collection.
			for (int i = 0; i < dict.Pairs.Count; i++)
			{
				this.atmosphere.SetAtmosphereValues(dict.Pairs[i].Key, dict.Pairs[i].Value);
			}
		}
	}
}
