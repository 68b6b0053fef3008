using UnityEngine;

namespace ResourceAssets
{
    public partial class ResourceAssetRef
    {
        /// <summary>
        /// The referenced asset's header, as its context info gives it; setting it writes there.
        /// </summary>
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

        /// <summary>
        /// The referenced asset's body text, as its context info gives it; setting it writes there.
        /// </summary>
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
