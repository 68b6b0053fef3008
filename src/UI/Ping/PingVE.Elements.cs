using UnityEngine.UIElements;

namespace UI.Ping
{
    public partial class PingVE
    {
        public const string PING_TEXT = "PingText";
        public const string DISTANCE_TEXT = "DistanceText";

        public Label distanceText = new Label();

        /// <summary>
        /// The ping's parts: its icon (a container holding the icon image), the arrow, and the
        /// ping and distance texts; the viewer's prefab is cloned in after them.
        /// </summary>
        public PingVE()
        {
            icon = new VisualElement { name = "PingIcon", pickingMode = PickingMode.Ignore };
            var iconContainer = new VisualElement { name = "Container", pickingMode = PickingMode.Ignore };
            iconContainer.Add(new VisualElement { name = "Icon", pickingMode = PickingMode.Ignore });
            icon.Add(iconContainer);
            arrow.name = "Arrow";
            pingText.name = PING_TEXT;
            distanceText.name = DISTANCE_TEXT;
            Add(icon);
            Add(arrow);
            Add(pingText);
            Add(distanceText);
        }
    }
}
