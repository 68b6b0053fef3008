namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class NpcShipMover
    {
        /// <summary>
        /// Set while the ship is held in place (say, waiting on a jump's arrival).
        /// </summary>
        public bool IsImmobilized { get; set; }
    }
}
