/*
 * Switches the hub lights and a quest hologram according to the active quest: a camera-type first
 * objective shows the special light and the hologram, while any other objective, or no active
 * quest, shows the default light. It reacts to quest-selection and ship-selection events, and at
 * Start applies the state of the current quest or of the one remembered at session boot. A ship
 * change resets the lights to default and leaves the hologram as it is.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Profile;
using Gameplay.Hub;
using ResourceAssets;
using UnityEngine;

namespace VFX
{
    public class HubShipHologram : MonoBehaviour
    {
        [SerializeField] public Transform root;
        [SerializeField] public bool onlyShowShipSelection = false;
        public GameObject DefaultLight;
        public GameObject SpecialQuestLight;
        public GameObject instance;
        public GameObjectRef questHologram = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // The quest manager must exist when this starts and when it is destroyed, while the
            // ship manager is treated as optional.
            HubQuestManager.Instance.OnNewQuestSelected += QuestSelected;
            if (HubShipManager.Instance != null)
                HubShipManager.Instance.ShipSelectionChanged += ShipSelectionChanged;

            WaitQuestmanager();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            HubQuestManager.Instance.OnNewQuestSelected -= QuestSelected;
            if (HubShipManager.Instance != null)
                HubShipManager.Instance.ShipSelectionChanged -= ShipSelectionChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void QuestSelected(QuestAssetRef questAsset, HubQuestManager.SessionStartType startType, int arg3)
        {
            // Only the active quest's first objective decides the state; the questAsset argument
            // is never read, which is why a null quest can be passed below.
            if (HubQuestManager.Instance.CurrentActiveQuest is { } activeQuest &&
                HubQuestManager.Instance.CurrentActiveQuest.Objectives.Count > 0)
            {
                var head = activeQuest.Objectives[0];
                switch (head.TypeId)
                {
                    case QuestObjectiveTypeID.CameraQuestObjective:
                        DefaultLight.SetActive(false);
                        SpecialQuestLight.SetActive(true);
                        // questHologram must reference an asset, since every branch calls
                        // Asset.SetActive.
                        questHologram.Asset.SetActive(true);
                        break;
                    default:
                        DefaultLight.SetActive(true);
                        SpecialQuestLight.SetActive(false);
                        questHologram.Asset.SetActive(false);
                        break;
                }

                return;
            }

            // Reached when there is no active quest or it has no objectives, and falls back to the
            // default lights.
            DefaultLight.SetActive(true);
            SpecialQuestLight.SetActive(false);
            questHologram.Asset.SetActive(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WaitQuestmanager()
        {
            // Without a ship manager no initial state is applied, although the quest event handler
            // subscribed above still responds later.
            if (HubShipManager.Instance == null)
                return;

            // With no current progress id, the id remembered at session boot is used instead; if
            // that is empty too, the default state is applied by passing a null quest.
            if (string.IsNullOrEmpty(HubQuestManager.Instance.CurrentActiveProgressId) == true)
            {
                if(string.IsNullOrEmpty(SessionBootProfile.LastActiveProgressId) == true)
                {
                    QuestSelected(null, HubQuestManager.SessionStartType.Fresh, 0);
                    return;
                }
                else
                {
                    // An id with no matching quest asset leaves the lights as they were.
                    var questAsset = ResourceAssets.QuestAssetRef.GetByProgressID(SessionBootProfile.LastActiveProgressId);
                    if (questAsset != null)
                        QuestSelected(questAsset, HubQuestManager.SessionStartType.Fresh, 0);

                    return;
                }
            }

            var _questAsset = ResourceAssets.QuestAssetRef.GetByProgressID(HubQuestManager.Instance.CurrentActiveProgressId);
            if (_questAsset != null)
                QuestSelected(_questAsset, HubQuestManager.SessionStartType.Fresh, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShipSelectionChanged(ShipLoadoutDataDef shipDefinition)
        {
            // The hologram keeps whatever state the last quest selection gave it.
            DefaultLight.SetActive(true);
            SpecialQuestLight.SetActive(false);
        }
    }
}
