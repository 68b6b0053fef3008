/*
 * A PingAbility subclass whose Awake only calls the base Awake, adding no behaviour of its own.
 */
using Opsive.UltimateCharacterController.Camera;
using Opsive.UltimateCharacterController.Character;
using UnityEngine;
using Opsive.Shared.Events;

namespace UI.Ping
{
    public class PingTargetAbility : PingAbility
    {
        public override void Awake()
        {
            base.Awake();
        }
    }
}
