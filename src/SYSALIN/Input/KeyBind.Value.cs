using System;
using UnityEngine;

namespace SYSALIN.Input
{
    public partial class KeyBind
    {
        /// <summary>
        /// The bound key read as a key code, from a key name or a binding path's control
        /// ("&lt;Keyboard&gt;/f"); None when the key names no key code.
        /// </summary>
        public KeyCode Value => Enum.TryParse(key?.Substring(key.LastIndexOf('/') + 1), true, out KeyCode code) ? code : KeyCode.None;
    }
}
