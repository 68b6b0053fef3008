using SYSALIN.Game.SpaceObjects.Controllers;

namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// The craft as an armed one: itself when it carries an NPC shooter, else null.
        /// </summary>
        public SpaceCraft ArmedSpacecraft => NpcShooter != null ? this : null;

        /// <summary>
        /// The shooter that fires the craft's NPC weapons; null on an unarmed craft.
        /// </summary>
        public NpcShooter NpcShooter => GetComponent<NpcShooter>();
    }
}
