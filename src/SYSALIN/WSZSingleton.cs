namespace SYSALIN
{
    /// <summary>
    /// The one shared instance of a plain class, made on first use.
    /// </summary>
    public static class WSZSingleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance => _instance ??= new T();
    }
}
