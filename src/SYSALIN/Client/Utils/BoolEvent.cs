using System;
using UnityEngine.Events;

namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// Inspector-wired event carrying a true/false value; [Serializable] lets Unity
    /// serialize fields of this type.
    /// </summary>
    [Serializable]
    public class BoolEvent : UnityEvent<bool>
    {
        /// <summary>
        /// Invoke as raised by a named sender; the listeners receive the value.
        /// </summary>
        public void Invoke(object sender, bool value)
        {
            Invoke(value);
        }
    }
}
