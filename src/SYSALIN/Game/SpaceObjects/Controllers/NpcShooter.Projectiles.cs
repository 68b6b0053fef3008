using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// What the shooter's projectiles read back from it: its target, the physics step its update
    /// last ran in, and the names of the sources of its aim and speed imprecision.
    /// </summary>
    public partial class NpcShooter
    {
        /// <summary>
        /// The shooter's phased update: the physics step it last ran in.
        /// </summary>
        public class PhasedUpdate
        {
            public int CurrentExecutionTick;
        }

        public readonly PhasedUpdate NpcShooterCoroutinePhasedUpdate = new PhasedUpdate();

        /// <summary>
        /// The names of what makes the shooter's aim and projectile speed imprecise, sent along
        /// with each guided projectile; empty when nothing does.
        /// </summary>
        public string DroneImprecisionSource = string.Empty;
        public string SpeedImprecisionSource = string.Empty;

        /// <summary>
        /// The object the shooter now aims at.
        /// </summary>
        public OrbitObject TargetSpaceObject => _currentTarget;

        public void FixedUpdate()
        {
            NpcShooterCoroutinePhasedUpdate.CurrentExecutionTick = GameDef.Ticks.Value;
        }
    }
}
