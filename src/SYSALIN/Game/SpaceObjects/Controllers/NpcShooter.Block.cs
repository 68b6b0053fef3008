namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class NpcShooter
    {
        /// <summary>
        /// Set while something (a jump) holds the muzzles still.
        /// </summary>
        [System.NonSerialized]
        public bool BlockMuzzleRotation;

        /// <summary>
        /// Set while something (a jump) holds the ship's fire.
        /// </summary>
        [System.NonSerialized]
        public bool BlockFiring;
    }
}
