/*
 * A marker's target transform, icon and behaviour state, readonly once constructed.
 */
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    public class MissionMarker
    {
        public readonly Transform target;
        public readonly Sprite icon;
        public readonly MissionBehaviourState behaviourState;
    }
}
