namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player on this client, as its network entity.
    /// </summary>
    public static class CurrentPlayer
    {
        public static PlayerEntity Entity => LocalPlayer.Instance != null ? LocalPlayer.Instance.Entity : null;
    }
}
