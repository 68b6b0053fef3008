using SYSALIN.Ship.Object;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A lifeform's state and, once dead, whether it was given grace (respawns at once).
    /// </summary>
    public class LifeformStatus
    {
        public LifeState status;
        public bool graceGiven;
    }
}
