using RSG;

/// <summary>
/// Resolved once a sector's assets have loaded.
/// </summary>
public class GameSessionLoadAssetPromise : Promise
{
}
