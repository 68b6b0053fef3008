using UnityEngine.UIElements;

namespace UI.HUD
{
    public partial class ContextInfoVE
    {
        /// <summary>
        /// The tooltip's title line: the header label.
        /// </summary>
        public Label ttTitle => header;

        /// <summary>
        /// The tooltip's details line: the body label.
        /// </summary>
        public Label ttDetails => body;
    }
}
