using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// An asset that describes a game effect to players: a header, a body and an icon.
    /// </summary>
    public abstract class DescriptiveDef : ScriptableObject, IResourceAssetContextInfo
    {
        [SerializeField] public string headerText;
        [SerializeField] public string bodyText;
        [SerializeField] public Sprite icon;

        public string HeaderText { get => headerText; set => headerText = value; }
        public string BodyText { get => bodyText; set => bodyText = value; }
        public Sprite Icon => icon;
    }
}
