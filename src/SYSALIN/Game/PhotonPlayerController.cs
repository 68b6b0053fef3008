namespace SYSALIN.Game
{
    /// <summary>
    /// A player whose character is driven over Photon; its actor number names its client.
    /// </summary>
    public class PhotonPlayerController : SYSALIN.Game.Player.Player
    {
        public int ActorID => ActorId;
    }
}
