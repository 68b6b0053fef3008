using PlayFab.ClientModels;

/// <summary>
/// A player's account entity as a Photon player's TagObject carries it.
/// </summary>
public class UserEntity
{
    /// <summary>
    /// The player's PlayFab entity: its id and type.
    /// </summary>
    public EntityKey EntityKey;
}
