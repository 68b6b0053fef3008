using Newtonsoft.Json;

namespace SYSALIN.Client
{
    /// <summary>
    /// Reads the JSON text that player properties carry back into values.
    /// </summary>
    public static class JsonManager
    {
        /// <summary>
        /// The value the JSON text holds, as a T; default for null or empty text.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default;
            }

            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
