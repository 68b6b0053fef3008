using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// A mutator reference reads as the referenced mutator's context info.
    /// </summary>
    public partial class MutatorRef : IResourceAssetContextInfo
    {
        public string HeaderText
        {
            get => GetContextInfo()?.HeaderText;
            set
            {
                IResourceAssetContextInfo info = GetContextInfo();
                if (info != null)
                    info.HeaderText = value;
            }
        }

        public string BodyText
        {
            get => GetContextInfo()?.BodyText;
            set
            {
                IResourceAssetContextInfo info = GetContextInfo();
                if (info != null)
                    info.BodyText = value;
            }
        }

        public Sprite Icon => GetContextInfo()?.Icon;
    }
}
