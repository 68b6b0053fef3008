/*
 * Flags: GAMEPLAY and UI bits, ALWAYS their union (3); CRYPTICS, Active and Inactive take bits 2
 * to 4.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;

namespace SYSALIN.Input
{
    [Flags]
    public enum InputStateRequestType
    {
        UNDEFINED = 0,
        GAMEPLAY = 1 << 0,
        UI = 1 << 1,
        ALWAYS = GAMEPLAY | UI,
        CRYPTICS = 1 << 2,
        Active = 1 << 3,
        Inactive = 1 << 4,
    }
}
