namespace Gameplay.NPC.AI
{
    public partial class ActMoveRotateTowards
    {
        /// <summary>
        /// The wait kept with the move, timed by the behaviour that runs it.
        /// </summary>
        public ActTimer idleAction = new ActTimer();

        /// <summary>
        /// How near the move point counts as arrived (the aim path's MoveRange); setting it gives
        /// the action an aim path when it has none.
        /// </summary>
        public float arrivalDistance
        {
            get => aimPathData != null ? aimPathData.MoveRange : 0f;
            set
            {
                aimPathData ??= new DataPathToPointAndAim();
                aimPathData.MoveRange = value;
            }
        }
    }
}
