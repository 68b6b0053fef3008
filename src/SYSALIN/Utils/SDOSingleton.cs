namespace SYSALIN.Utils
{
    /// <summary>
    /// The one shared instance of a plain class, made on first use.
    /// </summary>
    public static class SDOSingleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance => _instance ??= new T();

        /// <summary>
        /// Plays the named sound when the instance is the missions' sound manager; does nothing
        /// otherwise.
        /// </summary>
        public static void TryPlaySound(string soundName)
        {
            if (Instance is SYSALIN.Game.Missions.SoundManager soundManager)
            {
                soundManager.PlaySound(soundName);
            }
        }
    }
}
