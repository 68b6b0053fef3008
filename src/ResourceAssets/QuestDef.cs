using System;
using System.Collections.Generic;
using Gameplay.Quests;
using SYSALIN.Profile;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// A metaquest the profile can take on: offered only while both of its filters pass for the
    /// profile, with objectives that start over whenever it is offered again.
    /// </summary>
    [Serializable]
    public class QuestDef : ResourceAssetDef<QuestAsset>, IPresentableResourceAsset
    {
        [SerializeField] public Client.Player.Interactions.ContextInfo contextInfo;

        /// <summary>
        /// The quest's own filter and the one its kind of quest adds; both pass by default.
        /// </summary>
        [NonSerialized] public Func<IPlayerMetaquestData, QuestDef, bool> QuestFilter = (data, quest) => true;
        [NonSerialized] public Func<IPlayerMetaquestData, QuestDef, bool> QuestFilterImpl = (data, quest) => true;

        /// <summary>
        /// The objectives completed so far.
        /// </summary>
        [NonSerialized] public List<GUIDUnion> completedObjectives = new List<GUIDUnion>();

        public bool DisplayAsFirstItem => false;

        public IResourceAssetContextInfo ContextInfo
        {
            get => contextInfo;
            set => contextInfo = value as Client.Player.Interactions.ContextInfo;
        }

        public void ResetQuestObjectives()
        {
            completedObjectives.Clear();
        }
    }
}
