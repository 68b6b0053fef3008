namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Which kind of player selection a PlayerID stands for.
    /// </summary>
    public partial struct PlayerID
    {
        public enum PlayerType
        {
            AllPlayers,
            AnyPlayer,
            TriggeringPlayer,
            AllPlayersInAffectedArea,
            SpecificPlayer,
        }

        /// <summary>
        /// The reserved selectors by value; any other value is one specific player, and an unset
        /// id means all players in the affected area.
        /// </summary>
        public PlayerType ReferenceType
        {
            get
            {
                if (!HasValue)
                {
                    return PlayerType.AllPlayersInAffectedArea;
                }
                switch (value)
                {
                    case AllPlayers:
                        return PlayerType.AllPlayers;
                    case AnyPlayer:
                        return PlayerType.AnyPlayer;
                    case TriggeringPlayer:
                        return PlayerType.TriggeringPlayer;
                    default:
                        return PlayerType.SpecificPlayer;
                }
            }
        }
    }
}
