using System;
using System.Reflection;

namespace Lore
{
    /// <summary>
    /// Reads attributes off a member (inherited ones included).
    /// </summary>
    public static class MemberInfoAttributeExtensions
    {
        public static bool HasAttribute<T>(this MemberInfo member) where T : Attribute
        {
            return member != null && member.IsDefined(typeof(T), true);
        }

        /// <summary>
        /// The first attribute of type T on the member; null if it has none.
        /// </summary>
        public static T GetAttribute<T>(this MemberInfo member) where T : Attribute
        {
            return member == null ? null : member.GetCustomAttribute<T>(true);
        }
    }
}
