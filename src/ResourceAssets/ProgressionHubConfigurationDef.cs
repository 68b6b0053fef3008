using System.Collections.Generic;

namespace ResourceAssets
{
    /// <summary>
    /// A hub progression configuration: the items it holds.
    /// </summary>
    public class ProgressionHubConfigurationDef
    {
        public List<GUIDUnion> itemList = new List<GUIDUnion>();
    }
}
