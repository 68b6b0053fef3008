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

		private UnityEngine.Events.UnityEvent _onSocketPayloadConsumed;
		private UnityEngine.Events.UnityEvent<SYSALIN.Ship.Hull.CarryablesSocket, SYSALIN.Ship.Object.ResourceContainer> _onSocketPayloadInserted;
		private UnityEngine.Events.UnityEvent<SYSALIN.Ship.Hull.CarryablesSocket> _onSocketPayloadRemoved;

		/// <summary>
		/// The socket payload notices as events for the magazine's sounds; they follow
		/// OnSocketPayloadConsumed, OnSocketPayloadInserted and OnSocketPayloadRemoved.
		/// </summary>
		public UnityEngine.Events.UnityEvent onSocketPayloadConsumed
		{
			get
			{
				if (_onSocketPayloadConsumed == null)
				{
					_onSocketPayloadConsumed = new UnityEngine.Events.UnityEvent();
					OnSocketPayloadConsumed += _onSocketPayloadConsumed.Invoke;
				}
				return _onSocketPayloadConsumed;
			}
		}

		public UnityEngine.Events.UnityEvent<SYSALIN.Ship.Hull.CarryablesSocket, SYSALIN.Ship.Object.ResourceContainer> onSocketPayloadInserted
		{
			get
			{
				if (_onSocketPayloadInserted == null)
				{
					_onSocketPayloadInserted = new UnityEngine.Events.UnityEvent<SYSALIN.Ship.Hull.CarryablesSocket, SYSALIN.Ship.Object.ResourceContainer>();
					OnSocketPayloadInserted += _onSocketPayloadInserted.Invoke;
				}
				return _onSocketPayloadInserted;
			}
		}

		public UnityEngine.Events.UnityEvent<SYSALIN.Ship.Hull.CarryablesSocket> onSocketPayloadRemoved
		{
			get
			{
				if (_onSocketPayloadRemoved == null)
				{
					_onSocketPayloadRemoved = new UnityEngine.Events.UnityEvent<SYSALIN.Ship.Hull.CarryablesSocket>();
					OnSocketPayloadRemoved += _onSocketPayloadRemoved.Invoke;
				}
				return _onSocketPayloadRemoved;
			}
		}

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
