/*
 * Wraps a QuestAsset together with the context info, objective message and hologram prefab
 * reference used to present it.
 */
using System;
using System.Runtime.CompilerServices;
using Gameplay.Quests;
using UnityEngine;

namespace ResourceAssets
{
    [Serializable]
    public class QuestAssetDef : ResourceAssetDef<QuestAsset>, IComparable<QuestAssetDef>, IPresentableResourceAsset
    {
        [SerializeField] public Client.Player.Interactions.ContextInfo contextInfo = new Client.Player.Interactions.ContextInfo();
        public HUD_TextPrintMessage ObjectiveMessage;
        public GameObjectRef HologramPrefab;

        public bool DisplayAsFirstItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => false;
        }
        
        public IResourceAssetContextInfo ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => contextInfo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => contextInfo = (Client.Player.Interactions.ContextInfo)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(QuestAssetDef other)
        {
            return 1;
        }
    }
}
