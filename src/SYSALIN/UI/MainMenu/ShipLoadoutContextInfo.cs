using System;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using UnityEngine;
using UnityEngine.UIElements;

namespace SYSALIN.UI.MainMenu
{
    /// <summary>
    /// This asset is one ship entry for the main-menu loadout screen: a preview image, a hologram
    /// prefab and the UXML layout for its module slots.
    /// </summary>
    [Serializable]
    [CreateAssetMenu(fileName = "ShipDefinition", menuName = "SYSALIN/ContextInfo/ShipDefinition")]
    public class ShipLoadoutContextInfo : ContextInfo
    {
        [SerializeField]
        public Texture2D image;

        [SerializeField]
        public GameObject shipHologramPrefab;

        public VisualTreeAsset ModuleSlotLayout;

        /// <summary>
        /// The context info of the ship itself; this entry's own info when none is set.
        /// </summary>
        [SerializeField]
        public ContextInfo shipContextInfo;

        /// <summary>
        /// The asset guid of the ship this entry stands for.
        /// </summary>
        [SerializeField]
        public GUIDUnion shipGuid;

        public ContextInfo ShipContextInfo
        {
            get => shipContextInfo != null ? shipContextInfo : this;
            set => shipContextInfo = value;
        }

        public GUIDUnion ShipGuid => shipGuid;

        /// <summary>
        /// The property is read-only, so the prefab is set through the serialized field in the
        /// inspector.
        /// </summary>
        public GameObject ShipHologramPrefab {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => shipHologramPrefab;
        }
    }
}
