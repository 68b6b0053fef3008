using SYSALIN.Space;

/// <summary>
/// The running scene of a session as this client plays it: the player's ship and who sits at its
/// helm.
/// </summary>
public class GameScene
{
    /// <summary>
    /// The seat at the player ship's helm.
    /// </summary>
    public class HelmChair
    {
        /// <summary>
        /// The crew member sitting in it; null while it is empty.
        /// </summary>
        public Human ChairHolder;
    }

    public readonly HelmChair Player_Helm = new HelmChair();

    public PlayerControlledShip PlayerShip => PlayerControlledShip.Instance;

    /// <summary>
    /// The player as the scene places them: their ship.
    /// </summary>
    public PlayerControlledShip Player => PlayerShip;
}
