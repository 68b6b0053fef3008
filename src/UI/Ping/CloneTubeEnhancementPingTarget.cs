/*
 * A ping target finder that holds an enhancement panel reference; its Init does nothing, and
 * GetTarget always returns no item with a zero local position.
 */
using Gameplay.Enhancements;
using System;
using UnityEngine;

namespace UI.Ping
{
    [Serializable]
    public class CloneTubeEnhancementPingTarget : PingTargetFinder
    {
        public Enhancement enhancementPanel;

        public void Init()
        {
        }

        public override PingableItem GetTarget(out Vector3 localPos)
        {
            localPos = Vector3.zero;
            return null;
        }
    }
}
