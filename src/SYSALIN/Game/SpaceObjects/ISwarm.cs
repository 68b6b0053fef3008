/*
 * A spacecraft holding a settable list of drones, with calls to send it against a player and to
 * ask whether it has EVA shooters.
 */
using System.Collections.Generic;
using UnityEngine;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Game.Player;
using Opsive.Shared.Events;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;

namespace SYSALIN.Game.SpaceObjects
{
    public partial interface ISwarm : ISpaceCraft
    {
        List<IDrone> Drones { get; set; }
        void InterceptPlayer(Player.Player player);
        bool HasEvaShooters();
    }
}
