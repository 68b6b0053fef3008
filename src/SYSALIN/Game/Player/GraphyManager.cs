namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The performance graph overlay; keeps whether it draws in colour-blind friendly colours.
    /// </summary>
    public class GraphyManager
    {
        public static GraphyManager _instance;

        public static GraphyManager I => _instance ??= new GraphyManager();

        public bool IsColorBlindFriendly;

        public void SetIsColorBlindFriendly(bool value)
        {
            IsColorBlindFriendly = value;
        }
    }
}
