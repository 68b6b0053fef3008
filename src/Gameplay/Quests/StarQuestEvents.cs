using System.Collections.Generic;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using UnityEngine;

namespace Gameplay.Quests
{
    /// <summary>
    /// The aggro checkers of the quest's hostiles: one per turret and one per pet drone.
    /// </summary>
    public class StarQuestEvents : MonoBehaviour
    {
        public List<AggroChecker<Turret>> TurretAggroCheckers = new List<AggroChecker<Turret>>();

        public List<AggroChecker<IDrone>> PetAggroCheckers = new List<AggroChecker<IDrone>>();
    }
}
