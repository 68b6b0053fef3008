/*
 * Keeps this client's registry of NPC projectiles by id and mirrors removals to the other clients
 * in the room. The static Instance is how projectiles find the registry when they are destroyed.
 * When a projectile unregisters, its id is queued. Update then sends one RPC per queued id, and
 * each receiver's NpcProjectileImpactRemote destroys its own copy. Leaving a sector starts a
 * coroutine that clears that sector's projectiles locally without telling anyone. Guided
 * projectiles also broadcast their pose and navigation target through RPCs handled here.
 */
using System.Collections.Generic;
using SYSALIN.GameLoopStateMachine;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Player = Photon.Realtime.Player;

namespace SYSALIN.Space.Projectiles
{
    public class SyncedProjectilesSynchronizer : MonoBehaviourPun, IInRoomCallbacks
    {
        /// <summary>
        /// Holds the shooter of a projectile and that shot's index within the shooter. Entries are
        /// stored by projectile id in dynamicJoiningCachedProjectiles and dropped when the
        /// projectile unregisters.
        /// </summary>
        public struct ShooterShotInfo
        {
            public SYSALIN.Game.SpaceObjects.Controllers.NpcShooter Shooter;
            public int ShooterProjectileIndex;
        }
        /// <summary>
        /// Set in Awake, so the component that woke last wins. SyncedProjectile null-checks it
        /// before using it.
        /// </summary>
        public static SyncedProjectilesSynchronizer Instance { get; set; }

        /// <summary>
        /// Entries can outlive their GameObject. Readers compare against null with Unity's
        /// overloaded equality, which also catches destroyed objects.
        /// </summary>
        public readonly Dictionary<int, SyncedProjectile> npcProjectiles = new();
        public readonly List<int> npcProjectileToLocallyRemove = new();

        public const int REMOTE_PROJECTILE_EXTRA_LIFESPAN_TICKS = 300;

        public Dictionary<int, ShooterShotInfo> dynamicJoiningCachedProjectiles = new();

        public int nextProjectileId = 0;

        public void Awake()
        {
            Instance = this;
        }

        public void OnEnable()
        {
            // Registration and unregistration are paired with OnDisable, so a disabled
            // synchronizer gets no Photon callbacks and no sector-exit events.
            PhotonNetwork.AddCallbackTarget(this);
            SectorController.OnSectorExited += OnSectorExited;
        }

        public void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
            SectorController.OnSectorExited -= OnSectorExited;
        }

        /// <summary>
        /// Tells the other clients of the projectiles removed here since the last frame.
        /// </summary>
        public void Update()
        {
            if (npcProjectileToLocallyRemove.Count == 0)
                return;

            foreach (int id in npcProjectileToLocallyRemove)
            {
                // Targets Others only, because the local copy is already gone by the time its id
                // was queued.
                photonView.RPC(nameof(NpcProjectileImpactRemote), RpcTarget.Others, id);
            }
            npcProjectileToLocallyRemove.Clear();
        }

        public void OnLocalGameStateChanged(IState a, IState __) {}

        /// <summary>
        /// The sector left takes its NPC projectiles with it on this client.
        /// </summary>
        public void OnSectorExited(GameSessionSector obj){
            // Unity refuses to start a coroutine on an inactive object, hence the
            // isActiveAndEnabled check.
            if (obj != null && isActiveAndEnabled)
                StartCoroutine(DestroyProjectilesOfSectorCoroutine(obj.SectorIndex));
        }

        /// <summary>
        /// Removes this client's projectiles of the sector, one a frame; one whose shooter is known
        /// to be in another sector stays.
        /// </summary>
        public System.Collections.IEnumerator DestroyProjectilesOfSectorCoroutine(int sectorId){
            // Iterates a snapshot because RemoveProjectile edits the dictionary, and the yields
            // let other code change it between frames. For example, when leaving sector 3, a
            // projectile whose shooter is in sector 5 stays, while one with no known source is
            // removed.
            foreach (var entry in new List<KeyValuePair<int, SyncedProjectile>>(npcProjectiles)) {
                var shooterSector = entry.Value != null && entry.Value.Source != null ? entry.Value.Source.Sector : null;
                if (shooterSector != null && shooterSector.SectorIndex != sectorId)
                    continue;
                // This bypasses UnregisterNpcProjectile, so no id is queued for other clients.
                RemoveProjectile(entry.Key, false);
                yield return null;
            }
        }
        /// <summary>
        /// Returns the start of a reserved block. With nextProjectileId 10 and reserveRange 4, it
        /// returns 10 and the counter becomes 14, leaving ids 10 to 13 to the caller. The counter
        /// is local to this client.
        /// </summary>
        public int GetNextProjectileIndex(int reserveRange = 1)
        {
            int i = nextProjectileId;
            nextProjectileId += reserveRange;
            return i;
        }

        public IEnumerable<SyncedProjectile> Projectiles{
            get {
                foreach (var projectile in npcProjectiles.Values) {
                    yield return projectile;
	            }
            }
        }

        public IEnumerable<Missile> Missiles{
            get {
                foreach (var projectile in npcProjectiles.Values) {
                    // The Unity null check after the cast skips non-missiles and destroyed entries
                    // alike.
                    var missile = projectile as Missile;
                    if (missile == null) {
                        continue;
	                }
                    yield return missile;
	            }
            }
        }

        public string DEBUG_ProjectileCount => npcProjectiles.Count.ToString();
        public void RegisterNpcProjectile(SyncedProjectile projectile)
        {
            // Dictionary.Add throws on an id already registered.
            npcProjectiles.Add(projectile.ProjectileId, projectile);
        }

        public void UnregisterNpcProjectile(SyncedProjectile projectile)
        {
            // A negative id logs an error and leaves everything untouched, including the queue and
            // the cache.
            if(projectile.ProjectileId < 0)
            {
                Debug.LogError("Projectile index was -1");
                return;
            }

            if (PhotonNetwork.LocalPlayer != null)
            {
                npcProjectileToLocallyRemove.Add(projectile.ProjectileId);
            }

            RemoveProjectile(projectile.ProjectileId, false);

            if (dynamicJoiningCachedProjectiles.ContainsKey(projectile.ProjectileId))
            {
                dynamicJoiningCachedProjectiles.Remove(projectile.ProjectileId);
            }
        }

        public void RemoveProjectile(int id, bool tellOtherClients = true)
        {
            if (!npcProjectiles.TryGetValue(id, out SyncedProjectile projectile))
            {
                return;
            }

            // The entry is removed before Destroy, so the projectile's own OnDestroy finds no
            // matching entry and does nothing further.
            npcProjectiles.Remove(id);
            // A copy removed by another client's impact leaves this client's scene too.
            if (projectile != null && !projectile.IsDestroyed)
            {
                Destroy(projectile.gameObject);
            }
        }

        [PunRPC]
        public void NpcProjectileImpactRemote(int id)
        {
            // An unknown id returns early, so duplicate or late messages have no effect.
            RemoveProjectile(id);
        }

        public void NpcProjectileImpactLocal(int id)
        {
            // Unlike the queued path in Update, this targets All, so the sender removes its copy
            // through the same RPC.
            photonView.RPC("NpcProjectileImpactRemote", RpcTarget.All, id);
        }

        public void SendGuidedProjectileData(GuidedProjectile guidedProjectile)
        {
            int projectileId = guidedProjectile.ProjectileId;
            int navTargetId = guidedProjectile.navTarget ? guidedProjectile.navTarget.ProjectileId : -1;

            if (projectileId == -1)
            {
                // This is a local projectile, so we should not broadcast it
                return;
            }

            // The sender receives this too and reapplies its own pose.
            photonView.RPC("ReceiveGuidedProjectileData", RpcTarget.All, projectileId, navTargetId, guidedProjectile.transform.position, guidedProjectile.transform.rotation);
        }

        [PunRPC]
        public void ReceiveGuidedProjectileData(int projectileId, int targetId, Vector3 projectilePos, Quaternion projectileRot)
        {
            if (!npcProjectiles.TryGetValue(projectileId, out SyncedProjectile projectile))
            {
                return;
            }

            if (projectile is not GuidedProjectile guidedProjectile)
            {
                return;
            }

            guidedProjectile.transform.position = projectilePos;
            guidedProjectile.transform.rotation = projectileRot;

            // A missing id, including -1, leaves newTarget null, which clears the navigation
            // target.
            npcProjectiles.TryGetValue(targetId, out SyncedProjectile newTarget);
            guidedProjectile.navTarget = newTarget;
        }

        public void AddDynamicJoiningCachedProjectile(int projectileIndex, SYSALIN.Game.SpaceObjects.Controllers.NpcShooter shooter, int shooterProjectileIndex)
        {
            // Add throws if the projectile index is already cached.
            dynamicJoiningCachedProjectiles.Add(projectileIndex, new ShooterShotInfo
            {
                Shooter = shooter,
                ShooterProjectileIndex = shooterProjectileIndex
            });
        }

        /// <summary>
        /// IInRoomCallbacks requires these members; apart from registration, the synchronizer
        /// reacts to no room events.
        /// </summary>
        public void OnPlayerEnteredRoom(Player newPlayer)
        {
        }

        public void OnPlayerLeftRoom(Player otherPlayer)
        {
        }

        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
        }

        public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
        }

        public void OnMasterClientSwitched(Player newMasterClient)
        {
        }
    }
}
