using System;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game;
using Player = Photon.Realtime.Player;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Conditions;
using Cinemachine;
using DG.Tweening;
using ExitGames.Client.Photon;
using Gameplay.Quests;
using Opsive.UltimateCharacterController.Traits;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using UnityEngine;
using Random = System.Random;
using PlatformSystem;
using Utils.Camera;
using SceneManager = SYSALIN.Game.Player.SceneManager;

namespace Gameplay.Hub
{
    /// <summary>
    /// Attach to the HubQuestManager to dynamically generate a new quest source per new player group
    /// </summary>
    public partial class HubQuestManager : MonoBehaviourPun, IPunObservable, IInRoomCallbacks
    {
        public static HubQuestManager _instance;

        public static HubQuestManager Instance
        {
            get => _instance;
            private set => _instance = value;
        }
        public ResourceAssets.QuestAssetRef SelectedQuest
        {
            get => _selectedQuest;
            set => _selectedQuest = value;
        }

        public int ChallengeSeed
        {
            get => challengeSeed;
            set => challengeSeed = value;
        }

        public int QuestSeed => questSeed;

        public Action<int> OnPlayersInStartingZoneUpdated;
        public Action<int> OnQuestStartTimerUpdated;

        // Quest start process
        public readonly Gameplay.Quests.QuestStartProcess QuestStartProcess = new QuestStartProcess();
        public int playersInZoneCount = 0;
        public bool hasStartedQuest = false;
        [HideInInspector] public int PreviousStartQuestTimerState = 3;

        // Quest session
        public int questSeed = 0;
        public int challengeSeed = -1;
        public GameSession questGameSession = null;

        public ResourceAssets.QuestAssetRef _selectedQuest;

        public enum SessionStartType : byte
        {
            None, // Unused gamemode type
            Fresh, // Start a new quest
            Preserved, // Start a preserved quest
            Endless, // Start a quest picked on the galaxy map (endless, survivor or loadout challenge)
        }

        [NonSerialized]
        public SessionStartType QuestStartType = SessionStartType.None;

        /// <summary>
        /// DANGER: 
        /// This will only be invoked once all players are loaded. Only then their cutscenes start to be played out.
        /// When the cutscenes though, other players already found the quest, which means that they most likely saw them before
        /// in which they see them again. Implement this cutscene only a single time, maybe rework the system,
        /// so the cutscene plays AFTER quest is selected and before skill menu pops up
        /// </summary>
        public Action<ResourceAssets.QuestAssetRef, SessionStartType, int> OnNewQuestSelected;
        public Action OnAvailableQuestsChanged;
        public Action OnPlayerCountUpdated;

        public void Awake()
        {
            if (Instance != null)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;

            var gameSceneScript = FindObjectOfType<GameSceneScript>();
            if (gameSceneScript != null) SelectedQuest = gameSceneScript._questAssetRef;

            if (PhotonNetwork.IsMasterClient) HubCamera.WaitForInitialAutowalk = true;
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void OnEnable()
        {
            CG_Networking.OnPlayerCountUpdated += PlayerCountUpdated;
        }

        public void OnDisable()
        {
            CG_Networking.OnPlayerCountUpdated -= PlayerCountUpdated;
        }

        /// <summary>
        /// In the game room, display in the UI the current amount of player and how many are ready to start by updating the count
        /// </summary>
        public void PlayerCountUpdated() => OnPlayerCountUpdated?.Invoke();

        /// <summary>
        /// Upon entering the hub, notifies listeners about the quest that is already selected
        /// </summary>
        public void Start()
        {
            if (SelectedQuest != null)
                OnNewQuestSelected?.Invoke(SelectedQuest, SessionStartType.None, ChallengeSeed);
        }


        /// <summary>
        /// Every frame, while in the hub, it checks if the group leader has started the game while in the hub
        /// </summary>
        public void Update()
        {
            if (!hasStartedQuest)
                return;
            if (PhotonNetwork.IsMasterClient)
            {
                QuestStartProcess.UpdateQuestProcess(playersInZoneCount);
                LaunchQuestWhenCountdownEnds();
            }
        }

        public void SetZonePlayersAmount(int playersInZoneCount)
        {
            this.playersInZoneCount = playersInZoneCount;
            OnPlayersInStartingZoneUpdated?.Invoke(playersInZoneCount);
        }


        #region CLIENT-TO-CLIENT

        /// <summary>
        /// Upon selecting the quest, it RPCs to masterClient to update the prompt in hubQuestManager. 
        /// Upon masterClient receiving SelectQuest RPC, it RPCs to all clients to update prompt UI in hub > Generator with the name of the quest
        /// This also informs FinaliseNPC.cs to destroy itself from the scene if the same quest as per given quest guid was chosen
        /// </summary>
        [PunRPC]
        public void SelectQuest(GUIDUnion questId)
        {
            if (!photonView.AmOwner && !PhotonNetwork.IsMasterClient)
                return;


            // Select the quest in the HubQuestManager
            SelectedQuest = questId.GetAsQuestRef();
            
            // Open(or update) the quest generator prompt with selected quest information
            photonView.RPC(nameof(NotifyNewQuestSelected), RpcTarget.All, questId);
        }

        /// <summary>
        /// All players are notified of selecting a new quest. At this point selecting a preserved session has been disabled.
        /// All players(including the selector) UI updates on prompt
        /// </summary>
        [PunRPC]
        public void NotifyNewQuestSelected(GUIDUnion questId)
        {
            // Disable selecting of preserved session (All)
            CG_Networking.DestroyPreservedQuest();


            // Update the prompt (All)
            SelectedQuest = questId.GetAsQuestRef();
            OnNewQuestSelected?.Invoke(SelectedQuest, SessionStartType.Fresh, ChallengeSeed);
        }

        /// <summary>
        /// All players are notified of selecting the preserved session, disabling the quest selector
        /// All players(including the selector) UI updates on prompt 
        /// </summary>
        public void NotifyPreservedQuestSelected()
        {
            // Disable selecting a new quest (All)
            UI_EOS_QuestGaspSlot.IsPreStart = true;

            // Update the prompt (All)
            var quest = CG_Networking.PreservedQuest.Quest_Reference;
            OnNewQuestSelected?.Invoke(quest, SessionStartType.Preserved, 0);
        }

        /// <summary>
        /// All players are notified to start the game, unless there is no players staying inside the area(?) or prompt, which will result with timer failing and will reset the ui in HubCamera via UpdateQuestStartTimer
        /// All clients: Play a cutscene if master client said so,  
        /// </summary>
        public void StartQuest(ResourceAssets.QuestAssetRef questAsset, SessionStartType startType, int seed, int challengeSeed = -1)
        {
            if (PhotonNetwork.IsConnected && PhotonNetwork.InLobby)
            {
                return;
            }

            this.ChallengeSeed = challengeSeed;
            this.questSeed = seed;
            
            for (int i = 0; i < seed; i++)
            {
                _ = UnityEngine.Random.value;
            }
            
            var previousSessionProgress = PlayerProgress.QuestData;
            for (int i = 0; i < previousSessionProgress.Count; i++)
            { 
                QuestData previousSession = previousSessionProgress[i];

                if (previousSession.Quest_Filepath == questAsset.GUID.ToString()
                    && previousSession.Seed == seed
                    && previousSession.Challenge_Seed == challengeSeed)
                {
                    var playerProgress = PlayerProgress.Load(DataManager.instance.CurrentDataBuffer);
                    playerProgress.ResetSurvivorState(previousSession.Quest_Filepath, previousSession.Seed);
                    playerProgress.QuestData[i].HubSurvivorState = HubSurvivorState.QuestPending;
                    PlayerProgress.Save(playerProgress, DataManager.instance.CurrentDataBuffer);
                    previousSession = playerProgress.QuestData[i];
                    
#if UNITY_EDITOR
                    foreach (var action in previousSession.Questactions)
                    {
                        if (action is TeleportElement teleportElement)
                        {
                            SceneManager.SelectObject(new ObjectReference(teleportElement.GUID));
                            break;
                        }
                    }          
#endif
                    break;
                }
            }
            
            if (photonView.AmOwner || PhotonNetwork.IsMasterClient)
            {
                if (Utils.Camera.HubCamera.Instance)
                {
                    Utils.Camera.HubCamera.Instance.CallStartQuest(questAsset, startType, seed, challengeSeed);
                }
                else
                {
                    var bootSceneLoader = GameObject.FindObjectOfType<GameSceneLoader>();
                    if (bootSceneLoader)
                    {
                        bootSceneLoader.LoadQuest(
                            AssetGUID.From(questAsset.GUID),
                            new Random(seed), challengeSeed
                        );
                    }
                    else
                    {
                        SceneManager.LoadScene(1);
                        SceneManager.OnCurrentSceneChanged.AddListener(scene =>
                        {
                            var bootSceneLoader = GameObject.FindObjectOfType<GameSceneLoader>();
                            if (!bootSceneLoader)
                                return;
                            bootSceneLoader.LoadQuest(
                                AssetGUID.From(questAsset.GUID),
                                new Random(seed), challengeSeed
                            );
                        });
                    }
                }
            }
        }
        
        /// <summary>
        /// Sends all crews on a preserved quest to a new sector.
        /// Called only by host.
        /// </summary>
        public void SelectPreservedSessionQuest()
        {
            // The player is not the owner, and is not the owner room/lobby
            if (!photonView.AmOwner && !PhotonNetwork.IsMasterClient)
                return;

            // This only updates the progression of a player who disconnected from the preserve session 
            PlayerProgress.PreservedProgress = PlayerProgress.QuestData;

            // Disable selecting of preserved session
            NotifyPreservedQuestSelected();

            int cnt = 0;
            foreach (var player in PlatformManager.PlayersInGame)
            {
                var progress = player.GetProgressions();

                progress.InitialCrewProgress(cnt);
                player.SetProgression(progress);
                cnt++;
            }
        }

        #endregion


        #region SYNCING

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            QuestStartProcess.OnPhotonSerializeView(stream, info);
        }

        public void OnMasterClientSwitched(Player newMasterClient)
        {
            Debug.Log($"SPACE OnMasterClientSwitched updated in {PhotonNetwork.CurrentRoom}");
        }
        
        public void OnPlayerEnteredRoom(Player newPlayer)
        {
            Debug.Log($"SPACE QuestStartProcess: Starting proccess for {newPlayer.NickName} in {PhotonNetwork.CurrentRoom}");
        }

        public void OnPlayerLeftRoom(Player otherPlayer)
        {
            Debug.Log($"SPACE QuestStartProcess: Housekeeping for {otherPlayer.NickName} in {PhotonNetwork.CurrentRoom}");
        }

        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
            Debug.Log($"SPACE OnRoomPropertiesUpdate updated in {PhotonNetwork.CurrentRoom}");
        }

        public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
            Debug.Log($"SPACE OnPlayerPropertiesUpdate updated in {PhotonNetwork.CurrentRoom}");
        }


        #endregion
    }
}
