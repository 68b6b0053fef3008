/*
 * A component that requires an OrbitObject on the same GameObject and holds a spacecraft, a
 * repeat-event handle and a TargetSelector, with no methods of its own.
 */
using SYSALIN.Client.UI;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Ship.Scanning;
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using SYSALIN.Space.SpaceObjects;
using Gameplay;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using Random = System.Random;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    [RequireComponent(typeof(OrbitObject))]
    public class ProximityAggressor : MonoBehaviour
    {
        public SpaceCraft _spaceCraft;
        public RepeatEventScheduler.RepeatEventHandle _attributeCheckHandle;
        public TargetSelector _targetSelector;
    }
}
