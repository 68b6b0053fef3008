using SYSALIN.Game.SpaceObjects.Controllers;

namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// The craft's mine AI; null on a craft that is no mine.
        /// </summary>
        public MineAINpcController GetMineAI() => GetComponent<MineAINpcController>();
    }
}
