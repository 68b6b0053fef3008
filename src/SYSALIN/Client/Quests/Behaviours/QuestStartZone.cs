/*
 * Turns a quest zone on and off based on a set of takeover chairs. Awake listens for each chair's
 * occupied and freed RPC callbacks. A count of occupied chairs turns the scene's quest events on
 * when the first chair is taken and off when the count reaches zero, and each change is reported
 * to HubQuestManager. Start gathers every QuestEvent in the scene into ShipEventsCreator, hides
 * them, and hooks TogglingQuest to session completion and new-quest selection. OnDestroy removes
 * those hooks and disposes the chair listeners.
 */
using SYSALIN.Client.Utils;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using Gameplay.Hub;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Events;
using static SYSALIN.Game.Settings.SettingsAccessor;
using static SYSALIN.Network.NetworkNames;

namespace SYSALIN.Client.Quests.Behaviours
{
    public class QuestStartZone : MonoBehaviour
    {
        [SerializeField] public UnityEvent<bool> questToggled;
        [SerializeField] public UnityEvent questToggledOn;
        [SerializeField] public UnityEvent questToggledOff;
        [SerializeField] public TakeoverChair[] takeoverChairs;
        /// <summary>
        /// Owns every chair listener made in Awake; they are disposed together in OnDestroy.
        /// </summary>
        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        /// <summary>
        /// Goes up and down with the chair callbacks. It is not clamped itself, only the value
        /// reported to HubQuestManager is.
        /// </summary>
        public int _occupiedChairs;
        /// <summary>
        /// State for the no-argument TogglingQuest only. Chair-driven calls to ToggleQuestEvents do
        /// not change it.
        /// </summary>
        public bool questToggledOnAlready = false;

        public void Awake()
        {
            foreach (var takeoverChair in takeoverChairs)
            {
                // Each chair gets two listeners for the same RPC: this one for occupied, and the
                // next one with occupied set to false for freed.
                _listeners.Add(new RPCListener<Rpc_OnToggleDialogueChairCallback>(takeoverChair, OnChairOccupied));
                _listeners.Add(new RPCListener<Rpc_OnToggleDialogueChairCallback>(takeoverChair, OnChairFreed, occupied: false));
            }
        }
        
        public void TogglingQuest(ShipLoadoutDataDef obj)
        {
            // A null or destroyed loadout asset is ignored before any ship state is touched.
            if (!obj)
            {
                return;
            }

            // Working stations are reset before the new quest starts.
            LocalPlayer.Ship.ResetWorkingStationsState();
            
            HubQuestManager.StartQuest(obj);
        }

        public void TogglingQuest(QuestAssetRef quest, HubQuestManager.SessionStartType startType, int seed)
        {
            // The returned task is stored in a local and not awaited here.
            var task = HubQuestManager.StartQuest(quest, startType, seed);
        }
        
        public void TogglingQuest()
        {
            // If the zone was turned on by this method, it resets or exits the quest and turns the
            // events off. Otherwise it only turns them on.
            if (questToggledOnAlready)
            {
                HubQuestManager.ResetOrExitQuest();
                ToggleQuestEvents(false);
                questToggledOnAlready = false;
            }
            else
            {
                ToggleQuestEvents(true);
                questToggledOnAlready = true;
            }
        }

        public void Start()
        {
            // This must run before ToggleQuestEvents, which loops over this array.
            ShipEventsCreator.Instance.Events = FindObjectsOfType<QuestEvent>();

            ToggleQuestEvents(false);
            
            // subscribe to the hub quest manager
            HubQuestManager.OnSessionComplete.RemoveListener(TogglingQuest);
            // Removing the handler before adding it keeps it from being registered twice.
            HubQuestManager.OnSessionComplete.AddListener(TogglingQuest);
            // If the manager instance does not exist yet, the new-quest hook is skipped and is not
            // tried again later.
            if (HubQuestManager.Instance != null)
            {
                HubQuestManager.Instance.OnNewQuestSelected -= TogglingQuest;
                HubQuestManager.Instance.OnNewQuestSelected += TogglingQuest;
            }
        }

        public void OnChairFreed(ChairBase chairBase)
        {
            Debug.Log("QuestStarter: A chair is ");

            // Chairs that belong to other zones are ignored.
            if (!Contains(chairBase))
            {
                return;
            }

            _occupiedChairs--;
            // The reported amount is clamped at 0, even if the count has gone negative.
            HubQuestManager.Instance?.SetZonePlayersAmount(Mathf.Max(0, _occupiedChairs));
            
            // The test uses <= rather than ==, so a count that has gone negative still turns the
            // events off.
            if (_occupiedChairs <= 0)
            {
                ToggleQuestEvents(false);
            }
        }

        public void OnChairOccupied(ChairBase chairBase)
        {
            Debug.Log("QuestStarter: A chair was occupied");

            if (!Contains(chairBase))
            {
                return;
            }
            
            // This is checked before the increment, so only the change from zero to one occupied
            // chair turns the events on.
            if (_occupiedChairs == 0)
            {
                ToggleQuestEvents(true);
            }
            
            _occupiedChairs++;
            HubQuestManager.Instance?.SetZonePlayersAmount(_occupiedChairs);
        }

        public bool Contains(ChairBase chairBase)
        {
            foreach (var takeoverChair in takeoverChairs)
            {
                if (takeoverChair == chairBase)
                {
                    return true;
                }
            }
            return false;
        }

        public void OnDestroy()
        {
            HubQuestManager.OnSessionComplete.RemoveListener(TogglingQuest);
            if (HubQuestManager.Instance != null)
            {
                HubQuestManager.Instance.OnNewQuestSelected -= TogglingQuest;
            }
            
            _listeners.Dispose();
        }

        public void Update()
        {
            // Debug shortcut: the configured key shows a fixed start-quest popup.
            if (UnityEngine.Input.GetKeyDown(GetSettings().DebugStartQuestKey))
            {
                // If the notification event is not registered, nothing is shown.
                if (!GameEvents.TryGetValue<GameEvents.OnNotificationCreated>(out var onNotification))
                {
                    return;
                }
            
                DialogueBoxTypes types = new DialogueBoxTypes("Start Quest?", "Start Quest 1?", "Yes! Start Quest 1!", 1, this);
                SharedGameEvents.ShowNotificationPopup(new Notification(
                    types.Hdr,types.Body,types.Button1Text,types.StartingQuadrant,types.Filler));
            }
        }

        public void ToggleQuestEvents(bool isOn)
        {
            foreach (var questEvt in ShipEventsCreator.Instance.Events)
            {
                // Toggles the root object of each quest event, so its whole hierarchy is shown or
                // hidden.
                questEvt.transform.root.gameObject.SetActive(isOn);
            }
            
            // The bool event always fires first, then exactly one of the on or off events.
            questToggled?.Invoke(isOn);
            
            if (isOn)
            {
                questToggledOn?.Invoke();
            }
            else
            {
                questToggledOff?.Invoke();
            }
        }
    }
}
