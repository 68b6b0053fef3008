namespace SYSALIN.Game.Scenarios
{
    public partial class CrewGame
    {
        public partial class CrewSession
        {
            /// <summary>
            /// The session's player ship: its object and its sector.
            /// </summary>
            public SessionProvider.SessionShip PlayerShip => SessionProvider.PlayerShip;
        }
    }
}
