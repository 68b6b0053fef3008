namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Texts the local player shows often, looked up once.
    /// </summary>
    public class LocalPlayerAssetCache
    {
        /// <summary>
        /// The names shown for blueprints.
        /// </summary>
        public class BlueprintStrings
        {
            public string displayName = "Blueprints";
        }

        public BlueprintStrings cachedBlueprintStrings = new BlueprintStrings();
    }
}
