using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    public partial class ShipHull
    {
        /// <summary>
        /// Finds a build socket of the given size on the hull whose position lies within half a
        /// socket unit of the given pose and whose facing is within half a right angle of it.
        /// </summary>
        public bool TryGetOverlappedBuildSocket(Vector3 position, Quaternion rotation, BuildSize size, out BuildSocket socket)
        {
            foreach (var candidate in GetComponentsInChildren<BuildSocket>(true))
            {
                if (candidate.Size != size)
                    continue;
                if (Vector3.Distance(candidate.transform.position, position) > BuildSocket.BUILDSOCKET_UNIT_SIZE_HALF)
                    continue;
                if (Quaternion.Angle(candidate.transform.rotation, rotation) > 45f)
                    continue;
                socket = candidate;
                return true;
            }

            socket = null;
            return false;
        }

        /// <summary>
        /// Adds a new build socket of the given size under the hull at the given pose.
        /// </summary>
        public BuildSocket AddBuildSocket(BuildSize size, Vector3 position, Quaternion rotation)
        {
            var socketObject = new GameObject("BuildSocket");
            socketObject.transform.SetParent(transform, false);
            socketObject.transform.position = position;
            socketObject.transform.rotation = rotation;
            var socket = socketObject.AddComponent<BuildSocket>();
            socket.Size = size;
            return socket;
        }
    }
}
