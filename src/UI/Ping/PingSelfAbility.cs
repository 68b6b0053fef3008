/*
 * A PingAbility whose Awake adds nothing to the base Awake.
 */
using Gameplay;
using UnityEngine;

namespace UI.Ping
{
    public class PingSelfAbility : PingAbility
    {
        public override void Awake()
        {
            base.Awake();
        }
    }
}
