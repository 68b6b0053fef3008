namespace SYSALIN.Game.Scenarios.Actions
{
    public partial class Asteroid
    {
        /// <summary>
        /// The session manager told of hits on the asteroid.
        /// </summary>
        public GameSessionManager GameSessionManager => GameSessionManager.Instance;
    }
}
