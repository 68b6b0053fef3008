using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The character's data side, beside its inventory: the status effect modifiers applied to
    /// the character, by status name.
    /// </summary>
    public class DataCharacterController : MonoBehaviour
    {
        public readonly Dictionary<string, float> StatusEffectModifiers = new Dictionary<string, float>();

        public void SetStatusEffectModifier(string status, float modifier)
        {
            StatusEffectModifiers[status] = modifier;
        }
    }
}
