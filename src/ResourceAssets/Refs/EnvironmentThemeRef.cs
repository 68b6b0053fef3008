using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to EnvironmentTheme asset by its id.
    /// </summary>
    [Serializable]
    public class EnvironmentThemeRef : TypedAssetRef<SYSALIN.Galaxy.Orbits.EnvironmentTheme>
    {
    }
}
