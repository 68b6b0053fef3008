namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        public GameSessionSector cachedSector;

        /// <summary>
        /// The sector the player was last placed in; the client's sector until one is set.
        /// </summary>
        public GameSessionSector CachedSector
        {
            get => cachedSector ?? GameSessionSector.ClientSector;
            set => cachedSector = value;
        }
    }
}
