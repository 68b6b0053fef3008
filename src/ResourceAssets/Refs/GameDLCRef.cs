using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to GameDLC asset by its id.
    /// </summary>
    [Serializable]
    public class GameDLCRef : ResourceAssetRef<GameDLCContainer, GameDLC, GameDLCDef>
    {
    }
}
