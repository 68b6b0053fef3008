using System;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Context info of an empty matter cube: its text and icon, and the rarity it shows.
    /// </summary>
    [Serializable]
    public class EmptyMatterCubeItemInfo : IResourceAssetContextInfo
    {
        [SerializeField] public string headerText;
        [SerializeField] public string bodyText;
        [SerializeField] public Sprite icon;
        [SerializeField] public RarityType rarity;

        public string HeaderText { get => headerText; set => headerText = value; }
        public string BodyText { get => bodyText; set => bodyText = value; }
        public Sprite Icon => icon;
        public RarityType Rarity => rarity;
    }
}
