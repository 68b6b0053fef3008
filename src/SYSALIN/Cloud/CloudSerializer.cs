using Newtonsoft.Json;

namespace SYSALIN.Cloud
{
    /// <summary>
    /// Writes cloud values as JSON that names its types, so that reading one back gives an object
    /// of the type that was written.
    /// </summary>
    public static class CloudSerializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };

        public static string Serializer(object value)
        {
            return JsonConvert.SerializeObject(value, Settings);
        }

        public static object Deserializer(string json)
        {
            return JsonConvert.DeserializeObject(json, Settings);
        }
    }
}
