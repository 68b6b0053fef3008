using System;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The magazine's recoil between shots, its sounds and effects, and the weapon it serves.
	/// </summary>
	public partial class BulletMagazine
	{
		/// <summary>
		/// Recoil a shot leaves goes down by this much a second; the magazine fires again once it
		/// is gone.
		/// </summary>
		public float RecoilRecoveryPerSecond = 10f;

		public AudioClip ReloadSfx;

		/// <summary>
		/// The effect shown where the container is consumed.
		/// </summary>
		public GameObject vfx;

		/// <summary>
		/// Raised when a charged shot goes off, with the charge data if there is any.
		/// </summary>
		public Action<object> OnChargedFire;

		[NonSerialized] private float _recoil;
		[NonSerialized] private float _recoilTime;

		/// <summary>
		/// The stats the magazine's own modifiable values belong to.
		/// </summary>
		[NonSerialized] public StatCollection Stats = new StatCollection();

		public CompositeWeaponModule _weaponModule => WeaponBase;

		public float recoilAmount
		{
			get => Mathf.Max(0f, _recoil - (Time.time - _recoilTime) * RecoilRecoveryPerSecond);
			set
			{
				_recoil = Mathf.Max(0f, value);
				_recoilTime = Time.time;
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

		/// <summary>
		/// Whether the socket holds a container of ammunition.
		/// </summary>
		public bool CheckSocketAmmoPayload(GameObject socket)
		{
			var payloadSocket = socket != null ? socket.GetComponent<PayloadSocket>() : null;
			var container = payloadSocket != null ? payloadSocket.GetCarryContainer().carryPayload : null;
			return container != null && container.resourceType.IsAmmunition();
		}

		public void TriggerChargedFire(object chargeData)
		{
			OnChargedFire?.Invoke(chargeData);
		}
	}
}
