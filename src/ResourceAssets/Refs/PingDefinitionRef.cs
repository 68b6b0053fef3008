using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to PingDefinition asset by its id.
    /// </summary>
    [Serializable]
    public class PingDefinitionRef : ResourceAssetRef<PingDefinitionContainer, UI.Ping.PingDefinition, PingDefinitionDef>
    {
    }
}
