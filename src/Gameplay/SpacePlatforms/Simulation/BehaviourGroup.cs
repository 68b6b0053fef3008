using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Behaviours
{
    /// <summary>
    /// The behaviours of a character that change with the physics state of its platform.
    /// </summary>
    public class BehaviourGroup : MonoBehaviour
    {
        public List<GroupBehaviour> behaviours = new List<GroupBehaviour>();

        /// <summary>
        /// Gathers the group's behaviours again from the object and its children.
        /// </summary>
        public void UpdateGroupPhysicsState()
        {
            behaviours.Clear();
            behaviours.AddRange(GetComponentsInChildren<GroupBehaviour>());
        }
    }
}
