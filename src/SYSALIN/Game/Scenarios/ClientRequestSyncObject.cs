using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// An orbit object spawned at a client's request and kept in sync across the network.
    /// </summary>
    public class ClientRequestSyncObject : OrbitObject
    {
        public const string CloneSuffix = "(Clone)";

        /// <summary>
        /// The rotation the object now stands at, kept when it is moved to new coordinates.
        /// </summary>
        public Quaternion ReferenceRotation => transform.rotation;

        /// <summary>
        /// Keeping the original name drops the copy suffix the spawn gave it.
        /// </summary>
        public void KeepOriginalName(bool keep)
        {
            if (keep && name.EndsWith(CloneSuffix))
            {
                name = name.Substring(0, name.Length - CloneSuffix.Length).TrimEnd();
            }
        }
    }
}
