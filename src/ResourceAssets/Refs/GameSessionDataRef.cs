using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to GameSessionData asset by its id.
    /// </summary>
    [Serializable]
    public class GameSessionDataRef : TypedAssetRef<GameSessionData>
    {
    }
}
