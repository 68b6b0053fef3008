using Newtonsoft.Json;

/// <summary>
/// The project's JSON settings for saving assets such as ship loadouts to files.
/// </summary>
public static class Json
{
    /// <summary>
    /// Indented, loops skipped, GUIDs written as GUID text, and the concrete type written where a
    /// field holds a base type, so payloads come back as what they were.
    /// </summary>
    public static JsonSerializerSettings DefaultAssetSerializerSettings
    {
        get
        {
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                TypeNameHandling = TypeNameHandling.Auto
            };
            settings.Converters.Add(new GUIDUnionJsonConverter());
            return settings;
        }
    }
}
