using System.Collections.Generic;
using Gameplay.SpacePlatforms;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Something a platform's sensors can see: its signature strength. Detected objects register
    /// themselves and are seen by a platform within sensor range whose capability reaches their
    /// signature.
    /// </summary>
    public class DetectedObject : MonoBehaviour
    {
        public static readonly List<DetectedObject> All = new List<DetectedObject>();

        public int SignatureStrength;
        public bool IsDetected;

        public void OnEnable()
        {
            All.Add(this);
        }

        public void OnDisable()
        {
            All.Remove(this);
        }

        /// <summary>
        /// Marks every registered object detected or not for the platform's new sensor state.
        /// </summary>
        public static void SwitchForChangedPlatformSensorStatus(SpacePlatform platform, float range, int capability)
        {
            if (platform == null)
            {
                return;
            }
            Vector3 origin = platform.transform.position;
            foreach (var detected in All)
            {
                bool inRange = (detected.transform.position - origin).sqrMagnitude <= range * range;
                detected.IsDetected = inRange && capability >= detected.SignatureStrength;
            }
        }
    }
}
