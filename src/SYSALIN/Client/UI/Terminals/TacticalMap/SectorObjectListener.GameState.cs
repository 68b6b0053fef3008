using SYSALIN.GameLoopStateMachine;

namespace SYSALIN.Client.UI.Terminals.TacticalMap
{
    public partial class SectorObjectListener
    {
        /// <summary>
        /// A change of game state ends the listening to the sector entered, if any.
        /// </summary>
        public void OnGameStateChanged(IState previousState)
        {
            if (sector != null)
            {
                OnSectorExited(sector);
            }
        }
    }
}
