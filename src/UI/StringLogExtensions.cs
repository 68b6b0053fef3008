namespace UI
{
    using UnityEngine;

    /// <summary>
    /// Logs a message written as a string expression ("...".Log()).
    /// </summary>
    public static class StringLogExtensions
    {
        public static void Log(this string message)
        {
            Debug.Log(message);
        }
    }
}
