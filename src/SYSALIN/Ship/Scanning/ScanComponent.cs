/*
 * Keeps per-object scan flags for the player ship in one table, where a missing entry means None.
 * Visible comes from a passive proximity check run every frame, and Scanned comes from an active
 * scan. Every change goes through SetScanFlags, which raises ScanFlagsChanged locally and, on the
 * owning client, sends the new flags to the others. A player joining the room receives the whole
 * table through SetAllScanData. Awake finds the ship, and the rest of setup waits for the ship's
 * characters to load before hooking scene events and checking objects already in sectors.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using Gameplay.Utilities;
using SYSALIN.Network;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

namespace SYSALIN.Ship.Scanning
{
    public partial class ScanComponent : MonoBehaviourPun, IInRoomCallbacks
    {
        private Action<OrbitObject, ScanFlags> _onScanFlagsChanged;
        /// <summary>
        /// Remove-then-add stops a handler from being registered twice.
        /// </summary>
        public event Action<OrbitObject, ScanFlags> ScanFlagsChanged
        {
            add { _onScanFlagsChanged -= value; _onScanFlagsChanged += value; }
            remove { _onScanFlagsChanged -= value; }
        }

        /// <summary>
        /// Both multipliers apply to the squared range, so 9 means three times the radius to appear
        /// and 18 about 4.24 times to disappear. With a range of 100, an object becomes visible
        /// within 300 and stays visible until it is beyond about 424, which stops it flickering at
        /// the edge.
        /// </summary>
        public const float INVISIBLE_TO_VISIBLE_RANGE_MULTIPLIER = 9f; // 3x 
        public const float VISIBLE_TO_INVISIBLE_RANGE_MULTIPLIER = 18f; // 2x the visible range
        public FloatModifier silentModeScanModifier = new FloatModifier { Amount = 0f, Type = ModifierType.ExponentialMultiplier }; // 0x (100% reduction)
        /// <summary>
        /// Entries are set to None on removal rather than deleted; only RemoveRemoteScanFlags and
        /// SetAllScanData delete them.
        /// </summary>
        public readonly Dictionary<OrbitObject, ScanFlags> _scanFlags = new();
                
        public readonly AutoUnsubscribeCollection _listeners = new();
        
        public PlayerControlledShip _playerShip;
        /// <summary>
        /// Identifies this component's silent-mode modifier, so OnDestroy removes exactly that one.
        /// </summary>
        public IModifierSource _silentModeModSource = new ModifierSource();
        [NonSerialized]
        public float nextScanSweepTime;
        
        public void Awake()
        {
            _playerShip = GetComponentInParent<PlayerControlledShip>();

            if (_playerShip == null)
            {
                // Without a parent ship there is nothing to scan from, so the component turns
                // itself off.
                enabled = false;
                return;
            }

            // The rest of setup waits for this ship event, since it needs the session scene and
            // the ship's modifier manager.
            _listeners.Subscribe(_playerShip, "SceneShipActor.CharactersLoaded", CharactersLoaded);
        }

        public void CharactersLoaded() {
            var localScene = NetworkManager.LocalSceneRegistry.Get<GameSessionScene>();

            // The modifier is added before the subscriptions, and OnDestroy takes it back off.
            _playerShip.modifierManager.silentMode.AddModifier(_silentModeModSource, silentModeScanModifier);
            
            _listeners.Subscribe(localScene.mainContext.viewEventBus, "SfxBus.OnSilentModeChanged", OnSilentModeChanged);
            _listeners.Subscribe(localScene.mainContext.viewEventBus, "GameSessionSector.OnSpaceObjectAdded", OnSectorSpaceObjectAdded);
            _listeners.Subscribe(localScene.mainContext.viewEventBus, "GameSessionSector.OnSpaceObjectRemoved", OnSectorSpaceObjectRemoved);
            _listeners.Subscribe(NetworkManager.LocalSceneRegistry.Get<GameSessionScene>().mainContext.viewEventBus, "SpaceObjectTransformManager.OnSpaceObjectDestroyed", OnSpaceObjectDestroyed);
            
            // Objects already present go through the same handler as new arrivals, and that
            // handler ignores those outside the ship's current sector.
            foreach (var sector in localScene.sectorManager.sectors)
            {
                foreach (var spaceObject in sector.spaceObjects)
                {
                    if (spaceObject is OrbitObject os)
                    {
                        OnSectorSpaceObjectAdded(sector, spaceObject);    
                    }
                }
            }
        }

        public void OnDestroy()
        {
            _listeners.ReleaseAll();
            
            // Photon callbacks were only registered while in a room.
            if (PhotonNetwork.InRoom)
            {
                PhotonNetwork.RemoveCallbackTarget(this);
            }

            if (_playerShip != null)
            {
                _playerShip.modifierManager.silentMode.RemoveModifier(_silentModeModSource);
            }
        }
        
        public void OnEnable()
        {
            // If we are in a room, register the callback target to keep track of other players in the room
            if (PhotonNetwork.InRoom)
            {
                // Registration is what makes Photon call OnPlayerEnteredRoom, which sends the
                // table to newcomers.
                PhotonNetwork.AddCallbackTarget(this);
            }
        }

        public void OnDisable()
        {
            // Removal runs unconditionally, whether or not registration happened.
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public void Update()
        {
            UpdatePassiveScan();
        }

        public void UpdatePassiveScan()
        {
            var localScene = NetworkManager.LocalSceneRegistry.Get<GameSessionScene>();
            var sectors = localScene.sectorManager;
            
            var myShip = _playerShip;
            
            // Passive scanning only runs while the drive is in FTLMode.OneSector; in any other
            // mode, Visible flags stay as they were.
            if (myShip.SuperCapDrive.FTLMode != FTLMode.OneSector)
            {
                // passive scan disabled
                return;
            }

            var scanSource = myShip.Mover.OrbitObject;
            var scanRange = myShip._config.passiveScanRange;
            // Squared distances avoid a square root per object.
            var sqrScanRange = scanRange * scanRange;

            var sector = scanSource.Sector;
            
            // A null sector or a non-finite position is treated as a broken invariant and thrown,
            // so it surfaces from Update on every frame it persists.
            if (sector == null)
            {
                throw new NullReferenceException("Passive Scan source orbit object sector is null. This is a bug.");
            }

            var position = scanSource.Position;

            if (float.IsFinite(position.x) == false
                || float.IsFinite(position.y) == false
                || float.IsFinite(position.z) == false)
            {
                throw new Exception($"Passive Scan source orbit object position is invalid {position}. We are probably in FTL transit and position Y == -InfinityVector. If so, there is a bug somewhere.");
            }

            var nonDestroyedSpaceObjects = sector.spaceObjects;

            foreach (var spaceObject in nonDestroyedSpaceObjects)
            {
                var targetOrbitObject = spaceObject as OrbitObject;
                
                if (targetOrbitObject == null)
                {
                    continue;
                }

                var targetSource = targetOrbitObject;

                var sqrMag = (targetSource.Position - position).sqrMagnitude;
                
                // Objects that are neither visible nor within the entry distance are skipped
                // without touching the table. Visible ones still go through, so their Visible flag
                // can be cleared once they leave.
                bool wasVisible = GetScanFlags(targetOrbitObject).HasFlag(ScanFlags.Visible);
                bool isNowVisible = sqrMag <= sqrScanRange * (wasVisible ? VISIBLE_TO_INVISIBLE_RANGE_MULTIPLIER : INVISIBLE_TO_VISIBLE_RANGE_MULTIPLIER);
                
                if (isNowVisible || wasVisible)
                {
                    PassiveScanObject(targetOrbitObject, scanSource, position, scanRange);
                }
            }
        }

        /// <summary>
        /// Applies the same hysteresis with the given radius and always writes the result. Every
        /// candidate therefore raises ScanFlagsChanged, and on the owner sends an RPC, each time it
        /// is checked, whether or not anything changed.
        /// </summary>
        public void PassiveScanObject(OrbitObject targetOrbitObject, OrbitObject scanSource, Vector3 scannerPosition, float scanRadius)
        {
            var targetSource = targetOrbitObject;
            
            if (targetSource == null)
            {
                Debug.LogWarning($"Space object {targetOrbitObject} does not have an OrbitObject sibling. Cannot passively scan it. How did it end up in the sector?!");
                return;
            }

            var sqrRadius = scanRadius * scanRadius;
            var sqrMag = (targetSource.Position - scannerPosition).sqrMagnitude;

            bool wasVisible = GetScanFlags(targetOrbitObject).HasFlag(ScanFlags.Visible);
            bool isNowVisible = sqrMag <= sqrRadius * (wasVisible ? VISIBLE_TO_INVISIBLE_RANGE_MULTIPLIER : INVISIBLE_TO_VISIBLE_RANGE_MULTIPLIER);
            
            var flags = GetScanFlags(targetOrbitObject);
            
            // Only Visible is toggled; Scanned and any other bits are carried over.
            if (isNowVisible)
            {
                flags |= ScanFlags.Visible;
                SetScanFlags(targetOrbitObject, flags);
            }
            else
            {
                // Remove the visible flag, as this is passive scan
                flags &= ~ScanFlags.Visible;
                SetScanFlags(targetOrbitObject, flags);
            }
        }
        
        /// <summary>
        /// Objects that were never written return None.
        /// </summary>
        public ScanFlags GetScanFlags(OrbitObject orbitObject)
        {
            if (_scanFlags.TryGetValue(orbitObject, out var flags))
            {
                return flags;
            }

            return ScanFlags.None;
        }

        public bool IsVisible(OrbitObject orbitObject)
        {
            return GetScanFlags(orbitObject).HasFlag(ScanFlags.Visible);
        }

        public bool IsScanned(OrbitObject orbitObject)
        {
            return GetScanFlags(orbitObject).HasFlag(ScanFlags.Scanned);
        }

        public void ScanObject(OrbitObject target)
        {
            // Only the owning client starts a scan.
            if (photonView.IsMine == false)
            {
                return;
            }

            // The scanner notification fires only on the first scan of a target, but the flags are
            // written and sent every time.
            bool wasScanned = IsScanned(target);
            SetScanFlags(target, GetScanFlags(target) | ScanFlags.Scanned);
            if (!wasScanned)
                Gameplay.TacticalTargeting.ShipScanner.NotifyScanChanged(target);

            // Other clients get the target as its view ID and check the range themselves.
            photonView.RPC(nameof(ScanObjectInternal), RpcTarget.Others, target.photonView.ViewID);
        }

        [PunRPC]
        public void ScanObjectInternal(int targetId, PhotonMessageInfo info)
        {
            // Without a known sender there is no one to reply to, so the call is dropped.
            var photonSender = info.Sender;
            
            if (photonSender == null)
            {
                return;
            }

            var myShip = _playerShip;
            var target = PhotonView.Find(targetId)?.GetComponent<OrbitObject>();
            
            if (target == null)
            {
                return;
            }
            
            // Distances are compared squared; for example, with a scan-sweep range of 50 the limit
            // is 2500, so a target 60 away (3600) is rejected without setting anything.
            var distance = (target.Position - myShip.Mover.OrbitObject.Position).sqrMagnitude;
            bool isInScanSweepRange = distance <= _playerShip._config.scanSweepRange * _playerShip._config.scanSweepRange;

            if (isInScanSweepRange == false)
            {
                return;
            }
            
            // On the owner, SetScanFlags also broadcasts this write.
            SetScanFlags(target, GetScanFlags(target) | ScanFlags.Scanned);

            // Only the owner replies, sending the same RPC back to the sender; the sender then
            // applies the flag and stops here as a non-owner.
            if (photonView.IsMine == false)
            {
                return;    
            }
            
            photonView.RPC(nameof(ScanObjectInternal), photonSender, targetId);
        }

        public void OnSectorSpaceObjectAdded(GameSessionSector sector, IOrbitObject orbitObject)
        {
            if (orbitObject is OrbitObject so)
            {
                // Objects added to other sectors are ignored; in the ship's sector, the first
                // check always writes an entry, visible or not.
                if (sector == _playerShip.Mover.OrbitObject.Sector)
                {
                    PassiveScanObject(so, _playerShip.Mover.OrbitObject, _playerShip.Mover.OrbitObject.Position, _playerShip._config.passiveScanRange);    
                }
            }
        }

        public void OnSectorSpaceObjectRemoved(GameSessionSector sector, IOrbitObject orbitObject)
        {
            var so = orbitObject as OrbitObject;
            
            if (so == null)
            {
                return;
            }
            
            // Flags become None but the key stays, so listeners see a change to None.
            SetScanFlags(so, ScanFlags.None);
        }

        public void OnSpaceObjectDestroyed(OrbitObject orbitObject, GameSessionSector sector)
        {
            SetScanFlags(orbitObject, ScanFlags.None);
        }

        public void SetScanFlags(OrbitObject orbitObject, ScanFlags newFlags)
        {
            // The table and local listeners update on every client.
            _scanFlags[orbitObject] = newFlags;
            _onScanFlagsChanged?.Invoke(orbitObject, newFlags);

            // Only the owner forwards changes, so clients applying a received value do not echo it
            // back.
            if (photonView.IsMine == false)
            {
                return;
            }

            var clientSide = newFlags;

            var resultFlags = clientSide;
            // Flags are cast to a byte, so only the low eight bits travel.
            var optimizedValue = (byte)resultFlags;

            photonView.RPC(nameof(SetRemoteScanFlags), RpcTarget.Others, orbitObject.photonView.ViewID, optimizedValue);
        }

        public void OnSilentModeChanged(SilentModeState obj)
        {

        }
        
        [PunRPC]
        public void SetRemoteScanFlags(int targetId, byte flag)
        {
            var flags = (ScanFlags) flag;

            var spaceObjectView = PhotonView.Find(targetId);
            
            // Unknown view IDs, and views without an OrbitObject, are dropped silently.
            if (spaceObjectView == null)
            {
                return;
            }
            
            var spaceObject = PhotonView.Find(targetId).GetComponent<OrbitObject>();
            
            if (spaceObject == null)
            {
                return;
            }

            SetScanFlags(spaceObject, flags);
        }

        [PunRPC]
        public void RemoveRemoteScanFlags(int targetId) {

            var spaceObjectView = PhotonView.Find(targetId);
            
            if (spaceObjectView == null)
            {
                return;
            }

            var spaceObject = spaceObjectView.GetComponent<OrbitObject>();

            if (spaceObject == null) {
                return;
            }

            // Unlike SetScanFlags, this deletes the entry, and it notifies with None only if an
            // entry existed.
            if (_scanFlags.ContainsKey(spaceObject)) {
                _scanFlags.Remove(spaceObject);
                _onScanFlagsChanged?.Invoke(spaceObject, ScanFlags.None);
            }
        }
        
        [PunRPC]
        public void SetAllScanData(int[] ids, byte[] flags)
        {
            // The table is cleared before validation, so mismatched arrays or a missing ship view
            // leave it empty.
            _scanFlags.Clear();

            var localScene = NetworkManager.LocalSceneRegistry.Get<GameSessionScene>();
            var shipView = localScene.mainContext.shipState.shipObjectView;

            if (ids.Length != flags.Length || shipView == null)
            {
                return;
            }
            
            // Entries pair by index, so ids[i] gets flags[i], and each pair is applied through
            // SetRemoteScanFlags.
            for(int i = 0; i < ids.Length; i++)
            {
                var id = ids[i];
                var flag = flags[i];
                
                SetRemoteScanFlags(id, flag);
            }
        }

        public void OnPlayerEnteredRoom(Player newPlayer)
        {
            // Item1 carries the view IDs and Item2 the flag bytes, matching SetAllScanData's
            // parameters; only the new player receives them.
            var serialized = ScanFlagSerializer.SerializeScanData(_scanFlags);
            
            photonView.RPC(nameof(SetAllScanData),
                                                    newPlayer,
                                                    serialized.Item1.ToArray(),
                                                    serialized.Item2.ToArray());
        }

        /// <summary>
        /// These callbacks only satisfy IInRoomCallbacks; nothing happens in them.
        /// </summary>
        public void OnPlayerLeftRoom(Player otherPlayer)
        {
            
        }

        public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
        {
            
        }

        public void OnPlayerPropertiesUpdate(Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
        {
            
        }

        public void OnMasterClientSwitched(Player newMasterClient)
        {
            
        }
    }
}
