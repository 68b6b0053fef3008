using UnityEngine;

namespace SYSALIN.Client.Audio
{
    /// <summary>
    /// Marks a string field (or a list of strings) as holding speaker event keys, so the inspector
    /// offers the voice lines to pick from.
    /// </summary>
    public class SpeakerEventAttribute : PropertyAttribute
    {
    }
}
