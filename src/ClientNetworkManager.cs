/// <summary>
/// Network constants of the client.
/// </summary>
public static class ClientNetworkManager
{
    /// <summary>The layer of the players' colliders (and the seats they sit in).</summary>
    public const int PLAYER_COLLIDER = 9;

    /// <summary>Seconds over which a server correction of the local player is blended in.</summary>
    public static float ServerAuthCorrectionInterpolationTime = 0.1f;
}
