using Gameplay.SpacePlatforms;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A camera that follows a space platform from its start offset.
    /// </summary>
    public class SpacePlatformCameraController : MonoBehaviour
    {
        public SpacePlatform platform;
        public Vector3 offset = new Vector3(0f, 10f, -30f);

        /// <summary>
        /// Puts the camera back at its offset from the platform.
        /// </summary>
        public void Reset()
        {
            if (platform != null)
            {
                transform.position = platform.transform.position + platform.transform.rotation * offset;
                transform.LookAt(platform.transform);
            }
        }

        public void LateUpdate()
        {
            Reset();
        }
    }
}
