using System;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Marks a CharacterPortrait field, which the inspector shows as a picker with the portrait's image.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CharacterPortraitAttribute : PropertyAttribute
    {
    }
}
