using System;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// What every magazine shares when firing: the recoil a shot leaves, the module it feeds,
	/// the charged-shot notice, and how many bullets one trigger pull may fire.
	/// </summary>
	public abstract partial class WeaponMagazine
	{
		/// <summary>
		/// Recoil a shot leaves goes down by this much a second; the magazine fires again once it
		/// is gone.
		/// </summary>
		public float RecoilRecoveryPerSecond = 10f;

		/// <summary>
		/// The most bullets one trigger pull fires.
		/// </summary>
		public int MaxBulletsPerFire = 1;

		/// <summary>
		/// Raised when a charged shot goes off, with the charge data if there is any.
		/// </summary>
		public Action<object> OnChargedFire;

		[NonSerialized] private float _recoil;
		[NonSerialized] private float _recoilTime;

		public CompositeWeaponModule _weaponModule => WeaponBase;

		/// <summary>
		/// The physics step, the time each FixedUpdate covers.
		/// </summary>
		public float deltaTime => Time.fixedDeltaTime;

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
		/// The stats the magazine's own modifiable values belong to.
		/// </summary>
		[NonSerialized] public StatCollection Stats = new StatCollection();

		/// <summary>
		/// A client that is not the host, which only mirrors the magazine.
		/// </summary>
		public bool IsClient => PhotonNetwork.InRoom && !PhotonNetwork.IsMasterClient;

		/// <summary>
		/// Raised when a socket's payload changed, with whether it now holds ammunition.
		/// </summary>
		public event Action<SocketCallbackProxy, bool> OnAmmoPayloadChanged;

		/// <summary>
		/// Told by a socket proxy that its payload changed; tells the listeners whether the socket
		/// now holds ammunition.
		/// </summary>
		public void CheckSocketAmmoPayload(SocketCallbackProxy socketProxy)
		{
			OnAmmoPayloadChanged?.Invoke(socketProxy, HoldsAmmunition(socketProxy != null ? socketProxy.LinkedSocket : null));
		}

		/// <summary>
		/// Whether the socket holds a container of ammunition.
		/// </summary>
		public bool HoldsAmmunition(GameObject socket)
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
