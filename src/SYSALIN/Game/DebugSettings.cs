namespace SYSALIN.Game
{
    /// <summary>
    /// Switches for turning game systems off while debugging; everything is on by default.
    /// </summary>
    public class DebugSettings
    {
        private static DebugSettings instance;

        public static DebugSettings Instance
        {
            get => instance ??= new DebugSettings();
            set => instance = value;
        }

        /// <summary>
        /// When off, loot areas and death droppers spawn nothing.
        /// </summary>
        public bool enableLootSpawn = true;

        /// <summary>
        /// The key that opens the hub's "start quest" popup; None (the default) leaves it off.
        /// </summary>
        public UnityEngine.KeyCode DebugStartQuestKey = UnityEngine.KeyCode.None;
    }
}
