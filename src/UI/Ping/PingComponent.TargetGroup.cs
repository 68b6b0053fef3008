using System.Collections.Generic;
using UnityEngine;

namespace UI.Ping
{
    public partial class PingComponent
    {
        public partial class PingTargetInfo
        {
            /// <summary>
            /// How many targets of one ping definition a scan grouped here.
            /// </summary>
            public int Count;

            public PingDefinition Type;

            /// <summary>
            /// Whether the grouped targets are kept with their creation time (in created) rather
            /// than as objects or places (in gameObjects).
            /// </summary>
            public bool hasCreationTime;

            public List<(GameObject, float)> created = new List<(GameObject, float)>();

            /// <summary>
            /// The grouped targets: a GameObject, or the Vector3 world position of a target without one.
            /// </summary>
            public List<object> gameObjects = new List<object>();
        }
    }
}
