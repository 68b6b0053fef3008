using UnityEngine;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The magazine's reload sound, its consume effect, and using up an emptied container.
	/// </summary>
	public partial class BulletMagazine
	{
		public AudioClip ReloadSfx;

		/// <summary>
		/// The effect shown where the container is consumed.
		/// </summary>
		public GameObject vfx;

		/// <summary>
		/// Uses up the container whose payload socket ran empty.
		/// </summary>
		public void ConsumeContainer(PayloadSocket payloadSocket)
		{
			var socket = payloadSocket != null ? payloadSocket.GetComponentInParent<SYSALIN.Ship.Hull.CarryablesSocket>() : null;
			if (socket != null)
				ConsumeContainer(socket);
		}
	}
}
