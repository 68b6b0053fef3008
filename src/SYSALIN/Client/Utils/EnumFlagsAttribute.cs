using UnityEngine;

namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// Marks an enum field as a set of flags, so the inspector lets several values be ticked at
    /// once.
    /// </summary>
    public class EnumFlagsAttribute : PropertyAttribute
    {
    }
}
