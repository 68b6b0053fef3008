/*
 * Enumerates input device kinds; Other comes first, so it is the default value.
 */
using UnityEngine;

public enum ControllerTypes
{
    Other,
    Playstation,
    Xbox,
    KeyboardMouse,
    Gamepad
}
