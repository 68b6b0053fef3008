using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Ping
{
    public partial class RadialSelectionMenuVE
    {
        /// <summary>
        /// Stick deflections shorter than this leave the selection where it is.
        /// </summary>
        public const float SteerDeadzone = 0.3f;

        public bool IsActive { get; private set; }

        /// <summary>
        /// The element the menu is built in.
        /// </summary>
        public VisualElement ve => this;

        /// <summary>
        /// Shows the menu and lets it take input, or hides it.
        /// </summary>
        public void Activate(bool active)
        {
            IsActive = active;
            SetEnabled(active);
            style.display = active ? DisplayStyle.Flex : DisplayStyle.None;
        }

        public void Close()
        {
            if (radialContainer != null)
                Hide();
            Activate(false);
        }

        /// <summary>
        /// Turns the menu towards the stick's direction, as the pointer does in MouseMoved.
        /// </summary>
        public void Steer(Vector2 direction)
        {
            if (!IsActive || direction.sqrMagnitude < SteerDeadzone * SteerDeadzone)
                return;

            style.rotate = new Rotate(Vector2.SignedAngle(Vector2.up, direction));
        }
    }
}
