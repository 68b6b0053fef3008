/*
 * Tracks the client's side of a networked match: the game state, the local player's ship and the
 * list of Player objects matched by Photon actor number. Awake publishes the instance as Current
 * and OnDestroy clears it, while OnEnable and OnDisable register and unregister it for Photon
 * callbacks. Start resets the list and, when the current room has a name, StartGame adopts Player
 * objects already in the scene. AddPlayer and RemovePlayerInternal keep the list and the
 * ModelEventBus notifications in step. RemovePlayer removes a player locally and raises a
 * RemovePlayer event, which OnEvent on receiving clients routes back into RemovePlayerInternal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.UserData;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Game.Scenarios;
using SYSALIN.Ship;
using SYSALIN.Space;
using SYSALIN.Ship.Modules;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;
using Opsive.UltimateCharacterController.Items.Actions.Impact;
using UnityEngine;
using Debug = UnityEngine.Debug;
using SYSALIN.Ship.Object;

namespace SYSALIN.Game
{
    /// <summary>
    /// Represents the state of the game on the client, and expose function on it.
    /// </summary>
    public partial class ClientGame : AbstractCloneStarObject, IOnEventCallback, IInRoomCallbacks
    {
        /// <summary>
        /// Invoked from LateUpdate, so subscribers run once per frame after that frame's Update
        /// calls.
        /// </summary>
        public event Action OnAfterFrame;

        /// <summary>
        /// Receivers All delivers the event to the sending client too, and the interest group
        /// limits delivery to clients subscribed to the Ship group.
        /// </summary>
        public static readonly RaiseEventOptions GameStateEventOptions = new RaiseEventOptions()
        {
            Receivers = ReceiverGroup.All,
            InterestGroup = (byte)NetworkEventInterestGroup.Ship
        };

        /// <summary>
        /// Writing this field directly skips the EventBus notification that the GameState setter
        /// raises; EndGame reads it directly.
        /// </summary>
        public ClientGameState gameState;
        public PlayerControlledShip playerShip;
        /// <summary>
        /// Assigned in Awake and set to null in OnDestroy, so with more than one instance the last
        /// one to wake wins, and destroying any of them clears it.
        /// </summary>
        public static ClientGame Current { get; set; }
        /// <summary>
        /// The client's game state; a change is raised on the EventBus.
        /// </summary>
        public ClientGameState GameState
        {
            get => gameState;
            set
            {
                // Returning on an unchanged value keeps EventBus from raising
                // ClientGameStateChanged when nothing changed.
                if (gameState == value)
                    return;
                gameState = value;
                EventBus.RaiseClientGameStateChanged(value);
            }
        }
        public bool IsApplicationQuitting { get; set; }
        public ModelEventBus ModelEventBus { get; set; }
        public List<int> PlayerID;
        /// <summary>
        /// Start replaces this with a new empty list, so players added and references to the list
        /// taken before Start are dropped.
        /// </summary>
        public List<Game.Player.Player> Players = new List<Game.Player.Player>();
        public Player.Player GetPlayerByID(int actorID)
        {
            // Returns the first player with a matching actor ID, or null when none matches.
            return Players.Find(x => x.ActorId == actorID);
        }
        public QuestResult PlayersQuestResult { get; set; }

        public virtual PlayerControlledShip PlayerShip
        {
            get => playerShip;
            set
            {
                // The setter has no equality check, so OnPlayerShipSet fires on every assignment,
                // even when the ship is the same.
                playerShip = value;
                OnPlayerShipSet?.Invoke();
            }
        }

        /// <summary>
        /// A public field rather than an event, so a plain assignment replaces every existing
        /// subscriber.
        /// </summary>
        public Action OnPlayerShipSet;

        public CGScenarioState ScenarioState { get; set; }

        public GameConfiguration SharedConfiguration { get; set; }

        /// <summary>
        /// Adds a player to the client game.
        /// </summary>
        /// <param name="player">The player to add.</param>
        public virtual void AddPlayer(Game.Player.Player player)
        {
            // No duplicate check is made here; StartGame checks Contains before calling this,
            // other callers must avoid adding a player twice.
            Players.Add(player);
            ModelEventBus.OnPlayerAdded.Publish(player);
        }

        /// <summary>
        /// The awake function only stores the instance of the client game.
        /// </summary>
        public override void Awake()
        {
            Current = this;
        }

        public override void OnEnable()
        {
            // Registration is what makes Photon call OnEvent and the IInRoomCallbacks methods on
            // this object.
            PhotonNetwork.AddCallbackTarget(this);

            if (ModelEventBus == null)
            {
                ModelEventBus = new ModelEventBus();
            }
            else
            {
                // On a re-enable the existing bus is kept but emptied, so listeners have to
                // subscribe again after each enable.
                ModelEventBus.UnregisterAll();
            }
        }

        public override void OnDisable()
        {
            // While disabled, RemovePlayer events from other clients are not received, so the
            // player list can fall out of step.
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public void LateUpdate()
        {
            OnAfterFrame?.Invoke();
        }

        /// <summary>
        /// Ends the game for the current client.
        /// </summary>
        /// <param name="playerQuestResult">The result.</param>
        [PunRPC]
        public virtual void EndGame(byte playerQuestResult)
        {
            // In the GameStateNetwork and GameStateWarping states the state is left unchanged;
            // only the result is stored.
            if (gameState != ClientGameState.GameStateNetwork && gameState != ClientGameState.GameStateWarping)
            {
                GameState = ClientGameState.Ended;
            }

            // The byte is cast straight to QuestResult, so the caller must send a value of that
            // enum.
            PlayersQuestResult = (QuestResult)playerQuestResult;
            // The record event fires whenever the state is Ended after the step above, including
            // when it was already Ended before this call.
            if (gameState == ClientGameState.Ended)
            {
                Opsive.Shared.Events.EventHandler.ExecuteEvent<ClientGameState>(GameplaySettings.Instance.EVENTGROUPRECORDCHANGED,
                    GameOutcome == true ? ClientGameState.Success : ClientGameState.Failure);
            }
        }
        public Game.Player.Player GetPlayer(int playerId)
        {
            return Players.FirstOrDefault((player) => player.ActorId == playerId);
        }

        public void OnEvent(EventData photonEvent)
        {
            var eventCode = photonEvent.Code;
            // Only the RemovePlayer code is handled, and its payload must be a boxed int actor ID,
            // which is what RemovePlayer sends.
            if (eventCode == PhotonEventCodes.RemovePlayer)
            {
                this.RemovePlayerInternal((int)photonEvent.CustomData);
            }
        }

        public void Prepare()
        {
        }

        public void RemovePlayer(Game.Player.Player player)
        {
            // Removing locally first matters because Photon's default RaiseEventOptions deliver
            // only to the other clients, so the sender never receives its own event.
            RemovePlayerInternal(player.ActorId);
            PhotonNetwork.RaiseEvent(PhotonEventCodes.RemovePlayer, player.ActorId, RaiseEventOptions.Default, SendOptions.SendReliable);
        }

        /// <summary>
        /// Removes a player from the client game.
        /// </summary>
        /// <param name="playerIndex">The actor ID of the player to remove.</param>
        [PunRPC]
        public void RemovePlayerInternal(int playerIndex)
        {
            List<Game.Player.Player> playerList = Players;
            // Returning right after RemoveAt keeps the index loop valid; only the first matching
            // player is removed, and when no player matches, nothing is published.
            for (var i = 0; i < playerList.Count; i++)
            {
                var playerObj = playerList[i];
                if (playerObj.ActorId != playerIndex)
                {
                    continue;
                }

                playerList.RemoveAt(i);
                ModelEventBus.OnPlayerRemoved.Publish(playerObj);
                return;
            }
        }

        /// <summary>
        /// Starts the client game.
        /// </summary>
        public override void Start()
        {
            // Each start defaults the result to Success and sets the state to active, which raises
            // the state-changed event if the state was different.
            this.PlayersQuestResult = QuestResult.Success;
            GameState = ClientGameState.GameStateActive;
            Players = new List<Game.Player.Player> { };
            // A room name that is empty or whitespace sends the game to GameStateEnding without
            // adopting any players.
            if (!string.IsNullOrWhiteSpace(PhotonNetwork.CurrentRoom.Name))
            {
                this.StartGame();
            }
            else
            {
                Console.WriteLine("Something went severely wrong, Game state is null or empty");
                GameState = ClientGameState.GameStateEnding;
            }
        }

        /// <summary>
        /// Takes in the players already in the game; those not started yet add themselves when
        /// they start (Player.Start), as do those spawned later.
        /// </summary>
        public void StartGame()
        {
            // Unity's FindObjectsOfType returns only active objects, and only players whose state
            // says they have joined and who are not yet listed are added.
            foreach (var player in FindObjectsOfType<Game.Player.Player>())
            {
                if (!Players.Contains(player) && player.PlayerState.HasJoinedGame)
                {
                    AddPlayer(player);
                }
            }
        }

        public void OnApplicationQuitting()
        {
            // Only sets the flag; nothing in this class calls it, so the quit handler has to.
            IsApplicationQuitting = true;
        }

        /// <summary>
        /// Gets the player character from the actor number.
        /// </summary>
        /// <param name="actorNumber">The Player ID number.</param>
        /// <returns>The player character.</returns>
        public Game.Player.Player GetPlayerCharacterByActorNumber(int actorNumber)
        {
            // Same lookup as GetPlayer: the first matching actor ID wins, and null means no match.
            for (var i = 0; i < Players.Count; i++)
            {
                var tempPlayer = Players[i];
                if (tempPlayer.ActorId == actorNumber)
                {
                    return tempPlayer;
                }
            }

            return null;
        }
        public void KickPlayer(string playerName)
        {
            Player.Player playerFound = GetPlayerByName(playerName);
            if (playerFound == null)
            {
                // An unknown name is ignored silently.
                return;
            }

            KickPlayer(playerFound);
        }
        
        public void KickPlayer(Game.Player.Player player)
        {
            // Only PhotonPlayerController players can be kicked this way; the KickedRPC call goes
            // only to the room member with that actor number, and any other Player type is
            // ignored.
            if (player is PhotonPlayerController photonPlayerController)
            {
                photonPlayerController.photonView.RPC("KickedRPC", PhotonNetwork.CurrentRoom.GetPlayer(photonPlayerController.ActorID));
            }
        }
        
        public void KickPlayer(Photon.Realtime.Player player)
        {
            // Only the master client may close another client's connection; on any other client
            // the call does nothing.
            if (!PhotonNetwork.IsMasterClient)
            {
                return;
            }
            PhotonNetwork.CloseConnection(player);
        }

        public Game.Player.Player GetPlayerByName(string playerName)
        {
            RawPlayerData playerData = PlayerData.instance.GetUserFromName(playerName);
            // Resolves the name to an actor ID through PlayerData, then searches Players; either
            // lookup failing yields null.
            return playerData == null ? null : GetPlayer(playerData.ActorID);
        }
        public Game.Player.Player GetPlayerByUserID(string userID)
        {
            RawPlayerData playerData = PlayerData.instance.GetUserFromUserID(userID);
            return GetPlayer(playerData.ActorID);
        }

        public override void OnDestroy()
        {
            Current = null;
        }

        public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
        {
        }

        public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
        {
            
        }

        public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
        {
        }

        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
        }

        public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, Hashtable changedProps)
        {
        }

    }
}
