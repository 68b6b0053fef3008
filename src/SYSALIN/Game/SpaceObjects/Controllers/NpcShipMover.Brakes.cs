namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class NpcShipMover
    {
        /// <summary>
        /// A limit put on the ship's velocity for a while (by a jump); null while none holds.
        /// </summary>
        [System.NonSerialized]
        public VelocityConstraint ConstraintVelocity;

        /// <summary>
        /// Takes the brakes off: the ship goes back to the speed it started with.
        /// </summary>
        public void ResetBrakes()
        {
            speed = originalMoveSpeed;
        }
    }
}
