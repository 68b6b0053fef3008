namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class NpcShipMover
    {
        /// <summary>
        /// The last scenario move order this mover took; null until one is given.
        /// </summary>
        public MoveCommand MoveOrder { get; private set; }

        /// <summary>
        /// Takes a scenario move order: its place, mode and priority become the current command.
        /// </summary>
        public void AddCommand(MoveCommand command)
        {
            MoveOrder = command;
            SetCommand(command.Mode, command.GetTargetPosition(), command.Priority);
        }
    }
}
