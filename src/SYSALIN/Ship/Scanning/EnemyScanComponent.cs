/*
 * Keeps the list of spacecraft currently scanning the player ship and registers itself as the ship
 * state's scan component on Awake. ScansUpdated is raised whenever the list changes. The writing
 * side serializes the list on each Photon update as view IDs ending in -1, and other clients
 * rebuild their list from that stream. A spacecraft's removal from the sector takes it out of the
 * list, and arrival at a destination clears the list.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Network;
using Opsive.UltimateCharacterController.UI;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Ship.Scanning
{
    public partial class EnemyScanComponent : MonoBehaviourPun, IPunObservable
    {
        /// <summary>
        /// Released in OnDestroy.
        /// </summary>
        public readonly AutoUnsubscribeCollection _listeners = new();

        private Action _onScansUpdated;
        public event Action ScansUpdated
        {
            // Remove-then-add keeps each handler registered once.
            add { _onScansUpdated -= value; _onScansUpdated += value; }
            remove { _onScansUpdated -= value; }
        }

        public readonly List<ISpaceCraft> _enemiesScanning = new();
        public List<ISpaceCraft> EnemiesScanning => _enemiesScanning;

        public void Awake()
        {
            var localScene = NetworkManager.LocalSceneRegistry.Get<GameSessionScene>();
            localScene.mainContext.shipState.scan = this;
        }

        public void OnDestroy()
        {
            _listeners.ReleaseAll();
        }

        public void AddEnemyScanning(ISpaceCraft ship)
        {
            // Null entries and duplicates are ignored, and listeners hear only about real changes.
            if (ship == null)
            {
                return;
            }
            
            if (_enemiesScanning.Contains(ship) == false)
            {
                _enemiesScanning.Add(ship);
                _onScansUpdated?.Invoke();
            }
        }

        public void RemoveEnemyScanning(ISpaceCraft ship)
        {
            if (ship == null)
            {
                return;
            }
            
            if (_enemiesScanning.Contains(ship))
            {
                _enemiesScanning.Remove(ship);
                _onScansUpdated?.Invoke();
            }
        }

        public void OnOrbitObjectArrivedAtDestination(IOrbitObject orbitObject)
        {
            // Clears every entry and notifies, even when the list was already empty.
            _enemiesScanning.Clear();
            _onScansUpdated?.Invoke();
        }

        public void OnOrbitSpaceObjectRemoved(GameSessionSector sector, IOrbitObject orbitObject)
        {
            // Only removed objects that are spacecraft can be scanners; others are ignored.
            if (orbitObject is ISpaceCraft spaceCraft)
            {
                RemoveEnemyScanning(spaceCraft);
            }
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                // Entries are only written when a lookup for this view's ID exists; for example,
                // scanners whose views are 1001 and 1002 are written as 1001, 1002, -1.
                if (PhotonDictionary.TryGetValue(photonView.ViewID, out var dict))
                {
                    foreach (var item in _enemiesScanning)
                    {
                        if (dict.TryGetValue(item.Key, out var spaceObject))
                        {
                            stream.SendNext(spaceObject.photonView.ViewID);    
                        }
                        else
                        {
                            stream.SendNext(-1);
                        }
                    }
                }

                // The closing -1 is always sent, so an empty list reaches readers as a lone -1.
                stream.SendNext(-1);
            }
            else
            {
                if (PhotonDictionary.TryGetValue(photonView.ViewID, out var dict))
                {
                    // The receiver rebuilds from scratch on every update instead of merging.
                    _enemiesScanning.Clear();

                    var nextId = stream.ReceiveNext();

                    // Reading stops at -1 or at a null value.
                    while (nextId != null)
                    {
                        if ((int)nextId == -1)
                        {
                            break;
                        }
                        
                        // IDs that no longer resolve to a view with a SpaceCraft are skipped, so
                        // the rebuilt list can be shorter than the one sent.
                        var scannedShip = PhotonView.Find((int)nextId);

                        if (scannedShip != null)
                        {
                            var scanTargetShip = scannedShip.GetComponent<SYSALIN.Space.SpaceCraft>();
                            
                            if (scanTargetShip != null)
                            {
                                _enemiesScanning.Add(scanTargetShip);
                                // Listeners are notified once per added ship, not once per update.
                                _onScansUpdated?.Invoke();
                            }
                        }

                        nextId = stream.ReceiveNext();
                    }
                }
            }
        }
    }
}
