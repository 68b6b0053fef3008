using System;
using UnityEngine;

namespace SYSALIN.Input
{
    public partial class KeyBind
    {
        /// <summary>
        /// The bound key read as a key code; None when the key names no key code.
        /// </summary>
        public KeyCode Value => Enum.TryParse(key, true, out KeyCode code) ? code : KeyCode.None;
    }
}
