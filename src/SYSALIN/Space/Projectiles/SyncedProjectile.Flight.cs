using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Space.Projectiles
{
	/// <summary>
	/// What the projectile kinds share in flight: the fixed step they move by, how many steps they
	/// live, whether they are gone, and telling the other clients of an impact.
	/// </summary>
	public partial class SyncedProjectile
	{
		/// <summary>
		/// Raised with the orbit object the projectile damages.
		/// </summary>
		public UnityEngine.Events.UnityEvent<OrbitObject> DamagableHitEvent = new UnityEngine.Events.UnityEvent<OrbitObject>();

		/// <summary>
		/// When each projectile was received, as the server's timestamp in milliseconds.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<SyncedProjectile, int> TimestampReceivedDictionary = new System.Collections.Generic.Dictionary<SyncedProjectile, int>();

		/// <summary>
		/// Set on projectiles that wait where they were spawned until their shot starts.
		/// </summary>
		[SerializeField] public bool _stationaryStart;

		/// <summary>
		/// Where the projectile moves from this step, and where it was the step before.
		/// </summary>
		[System.NonSerialized] public Vector3 _origin;
		[System.NonSerialized] public Vector3 _lastPosition;

		/// <summary>
		/// Set once the projectile's data has gone out to the other clients.
		/// </summary>
		[System.NonSerialized] public bool _sentDataToHost;

		/// <summary>
		/// How many fixed steps the projectile lives.
		/// </summary>
		[System.NonSerialized] public int LifeDurationTicks;

		/// <summary>
		/// The length of one fixed step, in seconds.
		/// </summary>
		public float fixedDeltaTime => Time.fixedDeltaTime;

		/// <summary>
		/// True once the projectile's object is gone.
		/// </summary>
		public bool _destroyed => IsDestroyed;

		/// <summary>
		/// The network view the shot belongs to: its shooter's, else one on the projectile.
		/// </summary>
		public PhotonView PhotonView => Shooter != null ? Shooter.photonView : GetComponent<PhotonView>();

		/// <summary>
		/// The actor number of this client, compared with the view's owner to let one client speak
		/// for the shot.
		/// </summary>
		public int ServerId => PhotonNetwork.LocalPlayer != null ? PhotonNetwork.LocalPlayer.ActorNumber : -1;

		/// <summary>
		/// Tells every client that this projectile hit, so each removes its copy.
		/// </summary>
		public void SendCollisionEffects()
		{
			if (SyncedProjectilesSynchronizer.Instance != null)
			{
				SyncedProjectilesSynchronizer.Instance.NpcProjectileImpactLocal(ProjectileId);
			}
		}
	}
}
