using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// The panel side of ToggleVE: on entering a panel the checkmark shows the current state.
    /// </summary>
    public partial class ToggleVE
    {
        public void OnAttach(AttachToPanelEvent evt)
        {
            // Without a checkmark set from outside, the first StateVE below the toggle is used.
            if (checkmark == null)
            {
                checkmark = this.Q<StateVE>();
            }
            if (checkmark != null)
            {
                checkmark.State = isOn;
            }
        }
    }
}
