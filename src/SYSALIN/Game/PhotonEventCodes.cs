namespace SYSALIN.Game
{
    /// <summary>
    /// The game's own Photon event codes.
    /// </summary>
    public static class PhotonEventCodes
    {
        public const byte RemovePlayer = 101;
        public const byte GameState = 102;
    }
}
