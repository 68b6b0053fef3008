/*
 * Holds the hub's mutator selection as a list of GUIDUnion values and mirrors it across the Photon
 * room. Local AddMutator and RemoveMutator calls change the list, fire OnMutatorsChanged plus the
 * specific added or removed event, and send the GUID's int[] form to every other client. On those
 * clients the matching [PunRPC] overloads apply the same change and fire the same events. The
 * whole list is synced through UpdateMutatorList, which the master client sends to everyone on
 * Awake and to each player who joins later. On the wire a GUIDUnion is two ints, so a list travels
 * as one flat int array.
 */
using System.Collections.Generic;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using UnityEngine;
using ExitGames.Client.Photon;
using Steamworks;


using System;
using System.Linq;



namespace Gameplay.Hub
{
    /// <summary>
    /// Manages the state of the currently selected mutators inside the hub.
    /// Players can select mutators only if they are the host of a public game.
    /// If a player is on a public game, and he is not the host, he can only see which mutators are added to the quest, but not change them themselves.
    /// </summary>
    public partial class HubMutatorManager : MonoBehaviourPun, IPunObservable, IInRoomCallbacks
    {
        /// <summary>
        /// Awake and UpdateMutatorList both replace this with a new list object, so code that
        /// caches the reference keeps seeing the old list.
        /// </summary>
        public List<GUIDUnion> SelectedMutators;
        /// <summary>
        /// Baseline used by CheckSelectedMutatorsDifference; Awake sets it to an empty list, and no
        /// method here adds to it.
        /// </summary>
        public List<GUIDUnion> _previouslySelectedMutators;

        /// <summary>
        /// Backing field for Instance, set by the first manager to run Awake. It is public, so
        /// outside code can write it even though the property setter is private.
        /// </summary>
        public static HubMutatorManager _instance;

        public static HubMutatorManager Instance
        {
            get => _instance;
            private set => _instance = value;
        }

        // Events to call when mutator gets added/removed 
        public Action OnMutatorsChanged;
        public Action<GUIDUnion> OnMutatorAdded;
        public Action<GUIDUnion> OnMutatorRemoved;
        
        /// <summary>
        /// Keeps one manager alive: a later copy destroys its own GameObject and returns before
        /// touching any state.
        /// </summary>
        public void Awake()
        {
            if (Instance != null)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;

            _previouslySelectedMutators = new List<GUIDUnion>();
            
            // The master starts from an empty selection and pushes it to all clients, itself
            // included, so every client's list and listeners reset together. Other clients start
            // from a copy of the just-created, empty previous list until an UpdateMutatorList
            // arrives.
            if (PhotonNetwork.IsMasterClient)
            {
                SelectedMutators = new List<GUIDUnion>();
                var mutatorsIntList = SelectedMutators.SelectMany(m => m.GetAsArray()).ToArray();
                photonView.RPC(nameof(UpdateMutatorList), RpcTarget.All, mutatorsIntList);
            }
            else
            {
                SelectedMutators = new List<GUIDUnion>(_previouslySelectedMutators);
            }
        }

        /// <summary>
        /// When a player adds a mutator, the other players in the room are updated with the added mutator
        /// </summary>
        public void AddMutator(GUIDUnion mutatorGuid)
        {
            // Add mutator to the client's list of mutators
            if (!SelectedMutators.Contains(mutatorGuid))
                SelectedMutators.Add(mutatorGuid);

            // The GUID travels as its int array, and the receiver rebuilds it with
            // GUIDUnion.FromArray.
            var mutatorIntParams = mutatorGuid.GetAsArray();

            // Sent to Others only, because this client already applied the change above; receivers
            // run the int[] overload marked [PunRPC]. Adding a mutator that is already selected
            // leaves the list unchanged but still sends this RPC and fires both events.
            photonView.RPC(nameof(AddMutator), RpcTarget.Others, mutatorIntParams);

            // Called events for other scripts to detect mutator addition locally 
            OnMutatorsChanged?.Invoke();
            OnMutatorAdded?.Invoke(mutatorGuid);
        }

        /// <summary>
        /// Receiving side of AddMutator. It applies the same duplicate-guarded add and fires the
        /// same events, but sends nothing further, so a change does not echo back around the room.
        /// </summary>
        [PunRPC]
        public void AddMutator(int[] mutatorGuid) {
            var mutator = GUIDUnion.FromArray(mutatorGuid);

            Debug.Log(photonView.IsRoomView);

            // Add mutator to the client's list of mutators
            if (!SelectedMutators.Contains(mutator))
                SelectedMutators.Add(mutator);

            // Called events for other scripts to detect mutator addition locally 
            OnMutatorsChanged?.Invoke();
            OnMutatorAdded?.Invoke(mutator);
        }


        /// <summary>
        /// When a player removes the mutator, every other player in the same room is updated with this action
        /// </summary>
        public void RemoveMutator(GUIDUnion mutatorGuid)
        {
            // Remove mutator from the client's list of mutators
            SelectedMutators.Remove(mutatorGuid);

            var mutatorIntParams = mutatorGuid.GetAsArray();

            // As with adding, the RPC and events go out even when the GUID was not in the list and
            // Remove changed nothing.
            photonView.RPC(nameof(RemoveMutator), RpcTarget.Others, mutatorIntParams);

            // Called events for other scripts to detect mutator removal locally 
            OnMutatorsChanged?.Invoke();
            OnMutatorRemoved?.Invoke(mutatorGuid);
        }

        [PunRPC]
        public void RemoveMutator(int[] mutatorGuid) {
            var mutator = GUIDUnion.FromArray(mutatorGuid);

            SelectedMutators.Remove(mutator);

            // Called events for other scripts to detect mutator removal locally 
            OnMutatorsChanged?.Invoke();
            OnMutatorRemoved?.Invoke(mutator);
        }


        
        /// <summary>
        /// Rebuilds the list from a flat array read in pairs of ints, one pair per GUIDUnion. For
        /// example, 6 ints give three mutators; with 5 ints the loop stops after two and the last
        /// int is dropped. OnMutatorsChanged fires once, with no per-mutator added or removed
        /// events.
        /// </summary>
        [PunRPC]
        public void UpdateMutatorList(int[] mutators)
        {
            SelectedMutators = new List<GUIDUnion>(mutators.Length / 2);
            for (int i = 0; i + 2 <= mutators.Length; i += 2)
                SelectedMutators.Add(GUIDUnion.FromArray(mutators.Skip(i).Take(2).ToArray()));
            OnMutatorsChanged?.Invoke();
        }

        /// <summary>
        /// Checks if the new list of mutators made by the player different from his previously chosen one
        /// Every time player chooses a new quest, new set of mutators is chosen, the prev list of mutators will be compared against the new one,
        /// in some cases the mutators list will be reset if the mutators are not valid for the new quest (like * FAVORITE spells, etc)
        /// </summary>
        public void CheckSelectedMutatorsDifference(List<GUIDUnion> newSelection)
        {
            // There is nothing to compare while there is no selection.
            if (SelectedMutators == null || SelectedMutators.Count == 0)
                return;

            // With equal counts, membership decides, and the selection counts as changed at the
            // first current entry missing from the previous list. For example, current [A, B]
            // against previous [A, C] hits B, calls SetSelectedMutatorsClear once and stops, while
            // [A, B] against [B, A] calls nothing. Contains ignores repeats, so [A, A] against [A,
            // B] also counts as unchanged. Different counts always lead to the call below.
            if (SelectedMutators.Count == _previouslySelectedMutators.Count)
            {
                for (int i = 0; i < SelectedMutators.Count; i++)
                {
                    if (!_previouslySelectedMutators.Contains(SelectedMutators[i]))
                    {
                        // Swap the lists without changing the values/reference of the lists passed to another script
                        SetSelectedMutatorsClear(newSelection);
                        break;
                    }
                }

                return;
            }

            // Swap the lists without changing the values/reference of the lists passed to another script
            SetSelectedMutatorsClear(newSelection);
        }

        /// <summary>
        /// The total number of mutators CompendiumAssetHandler returns, not the number selected.
        /// </summary>
        public int GetMaxMutatorsCount() {
            return CompendiumAssetHandler.GetAllMutators().Count;
        }

        #region SYNCING

        /// <summary>
        /// Empty because the selection is synced only through the RPCs above, not through the
        /// observed stream.
        /// </summary>
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        public void OnPlayerEnteredRoom(Player newPlayer)
        {
            // The master hands a late joiner the current selection.
            if (PhotonNetwork.IsMasterClient && SelectedMutators != null)
            {
                // Sent only to newPlayer, flattened to two ints per mutator in the form
                // UpdateMutatorList reads.
                photonView.RPC(nameof(UpdateMutatorList), newPlayer, SelectedMutators.SelectMany(m => m.GetAsArray()).ToArray());
            }
        }

        /// <summary>
        /// This and the remaining room callbacks do nothing: master switches, players leaving and
        /// property updates leave the selection untouched.
        /// </summary>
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
        
        #endregion
    }
}
