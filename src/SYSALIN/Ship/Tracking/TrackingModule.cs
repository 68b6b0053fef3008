using SYSALIN.Objects;
using UnityEngine;

namespace SYSALIN.Ship.Tracking
{
    /// <summary>
    /// A tracker beacon: once placed it attaches to the nearest ship that can be tracked and
    /// counts among that ship's trackers until it is destroyed.
    /// </summary>
    public class TrackingModule : MonoBehaviour
    {
        public TrackingComponent trackedShip;

        public void Init()
        {
            foreach (var tracking in FindObjectsOfType<TrackingComponent>())
            {
                if (trackedShip == null || Vector3.Distance(tracking.transform.position, transform.position) <
                    Vector3.Distance(trackedShip.transform.position, transform.position))
                {
                    trackedShip = tracking;
                }
            }
            if (trackedShip == null)
            {
                return;
            }
            transform.SetParent(trackedShip.transform, true);
            trackedShip.networkObject = this;
            trackedShip.AddTracker(GetComponent<CarryableObject>());
        }

        public void OnDestroy()
        {
            if (trackedShip != null)
            {
                trackedShip.RemoveTracker(GetComponent<CarryableObject>());
            }
        }
    }
}
