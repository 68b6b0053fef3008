using System.Collections.Generic;

namespace SYSALIN
{
    /// <summary>
    /// Reads saved values by name, and turns them into the fields that hold them.
    /// </summary>
    public static class DataUtils
    {
        /// <summary>
        /// The value saved under the name: from a store of values, else the object's property or
        /// field of that name; the default when there is none.
        /// </summary>
        public static string GetObjectPropertyValue(object source, string name, string defaultValue)
        {
            if (source == null || string.IsNullOrEmpty(name))
                return defaultValue;
            if (source is IDictionary<string, string> values)
                return values.TryGetValue(name, out var saved) ? saved : defaultValue;

            var type = source.GetType();
            var property = type.GetProperty(name);
            if (property != null && property.GetIndexParameters().Length == 0)
                return property.GetValue(source)?.ToString() ?? defaultValue;
            var field = type.GetField(name);
            if (field != null)
                return field.GetValue(source)?.ToString() ?? defaultValue;
            return defaultValue;
        }

        /// <summary>
        /// Sets the field from the saved text when it reads as a whole number; leaves it as it was
        /// otherwise.
        /// </summary>
        public static void MethodAction(string value, ref int target)
        {
            if (int.TryParse(value, out int parsed))
                target = parsed;
        }
    }
}
