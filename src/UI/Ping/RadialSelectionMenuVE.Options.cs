using System.Collections;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Ping
{
    public partial class RadialSelectionMenuVE
    {
        public const string SIZE_THREE_CLASS = "radial-options__three";

        /// <summary>
        /// Kept for the code that builds the menu; an element tree has no saving to hide from.
        /// </summary>
        public HideFlags hideFlags;

        /// <summary>
        /// The options the menu offers, one an item (the same list as Source).
        /// </summary>
        public IList options
        {
            get => Source;
            set => Source = value;
        }

        /// <summary>
        /// The ring the options sit on (the layout's ring under the menu, found once its children exist).
        /// </summary>
        public RadialContainerVE radialMenu => radialContainer ??= this.Q<RadialContainerVE>();

        /// <summary>
        /// Styles the menu for three options a ring.
        /// </summary>
        public void SetSizeThree()
        {
            AddToClassList(SIZE_THREE_CLASS);
        }

        /// <summary>
        /// Spawns the items of the options again.
        /// </summary>
        public void ForceRebuild()
        {
            if (radialMenu == null || Source == null)
                return;
            if (BindItem == null)
                BindItem = (i, ve) => ve.Add(new Label($"{Source[i]}"));
            Spawn(Source);
            radialContainer.Reposition(null);
        }
    }
}
