using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Fabricator
{
    /// <summary>
    /// The fabricator terminal's input: the primary button runs the open tab's action, the
    /// secondary closes the terminal, and next or previous steps through the tabs. Also the
    /// terminal in use, its layouts, and the items waiting to be recycled.
    /// </summary>
    public partial class FabricatorTerminal
    {
        /// <summary>
        /// Layouts the terminal's rows are built from.
        /// </summary>
        [System.Serializable]
        public class VisualsFor
        {
            public VisualTreeAsset LrpInventoryItemLayout;
        }

        /// <summary>
        /// The terminal the local player uses; the last one to wake.
        /// </summary>
        public static FabricatorTerminal Instance { get; private set; }

        public static VisualsFor visualsFor = new VisualsFor();

        /// <summary>
        /// Items in the recycler that have not been recycled yet.
        /// </summary>
        public HashSet<GUIDUnion> pendingRecyclingObjects = new HashSet<GUIDUnion>();

        public InputManager inputManager;

        public void InitInputManager(InputManager manager)
        {
            inputManager = manager;
            Instance = this;
        }

        /// <summary>
        /// Runs the open tab's action: inscribing, recycling, or printing.
        /// </summary>
        public void ClickedPrimaryButton()
        {
            switch (tabs.CurrentTabType)
            {
                case TabsRibbon.ETab.Inscribe:
                    InscribeNow();
                    break;
                case TabsRibbon.ETab.Recycle:
                    RecycleNow();
                    break;
                default:
                    PrintNow();
                    break;
            }
        }

        public void CloseUI()
        {
            OnLeaveUI();
            screen.DeActivate();
        }

        /// <summary>
        /// Steps the tabs by the direction.
        /// </summary>
        public void InputDirection(int direction)
        {
            tabs?.Step(direction);
        }
    }
}
