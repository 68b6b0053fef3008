using System.Collections.Generic;
using System.Linq;
using UnityEngine.UIElements;

public static partial class VisualElementExtensions
{
    /// <summary>
    /// The element's USS classes that start with prefix, in class list order.
    /// </summary>
    public static IEnumerable<string> GetAllClassesWithPrefix(this VisualElement ve, string prefix)
    {
        return ve.GetClasses().Where(c => c.StartsWith(prefix)).ToList();
    }

    /// <summary>
    /// The rest of the first class that starts with prefix, without the prefix and the dash after
    /// it (class "platform-icon-steam", prefix "platform-icon": "steam"); null when none does.
    /// </summary>
    public static string GetClassNameWithoutPrefix(this VisualElement ve, string prefix)
    {
        var match = ve.GetClasses().FirstOrDefault(c => c.StartsWith(prefix));
        if (match == null)
        {
            return null;
        }
        return match.Substring(prefix.Length).TrimStart('-');
    }
}
