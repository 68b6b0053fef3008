using System;
using UnityEngine.Events;

namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// Inspector-wired event carrying a float value; [Serializable] lets Unity
    /// serialize fields of this type.
    /// </summary>
    [Serializable]
    public class FloatEvent : UnityEvent<float>
    {
    }
}
