using UnityEngine;
using UnityEngine.UIElements;

namespace UI.ObjectMarker
{
    /// <summary>
    /// SimpleMarkerVE made straight on a scene object, showing a template.
    /// </summary>
    public partial class SimpleMarkerVE
    {
        public SimpleMarkerVE()
        {
        }

        /// <summary>
        /// A marker that follows the transform and shows a copy of the template in its container.
        /// </summary>
        public SimpleMarkerVE(Transform target, VisualTreeAsset template)
        {
            _data = new ObjectMarkerData
            {
                FollowTarget = target,
                isFollowingTransform = target != null,
            };

            if (template != null)
            {
                container.Add(template.Instantiate());
            }

            Add(container);
        }
    }
}
