using Newtonsoft.Json;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Indented JSON of an object's public fields and properties, for logs; loops are skipped.
    /// </summary>
    public static class JsonPrettyExtensions
    {
        public static string JsonPretty(this object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.Indented, new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Error = (sender, args) => args.ErrorContext.Handled = true
            });
        }
    }
}
