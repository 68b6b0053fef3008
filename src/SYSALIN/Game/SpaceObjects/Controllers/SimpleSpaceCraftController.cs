/*
 * An NPC spacecraft controller that only adds a serialized velocity vector and declares no
 * behaviour of its own.
 */
using SYSALIN.Game.Player;
using SYSALIN.Ship.Scanning;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using Gameplay;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public class SimpleSpaceCraftController : NpcController<SpaceCraft>
    {
        [SerializeField]
        public Vector3 DEBUG_VelocityAdd;
    }
}
