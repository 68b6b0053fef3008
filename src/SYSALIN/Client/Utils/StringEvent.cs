using System;
using UnityEngine.Events;

namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// Inspector-wired event carrying a text value; [Serializable] lets Unity
    /// serialize fields of this type.
    /// </summary>
    [Serializable]
    public class StringEvent : UnityEvent<string>
    {
    }
}
