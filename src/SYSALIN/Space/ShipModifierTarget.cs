using Gameplay.Utilities;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// An asset naming one ship value that events modify (routing, speed, repair tool charge or
    /// range); a stat mod points at it through its targetMod, and the twists add and remove their
    /// amounts on it under their own name.
    /// </summary>
    [CreateAssetMenu(menuName = "ScriptableObjects/Ship/Ship Modifier Target")]
    public class ShipModifierTarget : ScriptableObject
    {
        /// <summary>
        /// The modified value, starting at 1.
        /// </summary>
        [System.NonSerialized]
        public readonly ShipModifierChannel Channel = new ShipModifierChannel();

        public float Value => Channel.Value;

        /// <summary>
        /// Adds the amount to the value, kept under the source.
        /// </summary>
        public void AddModifier(float amount, IModifierSource source)
        {
            Channel.AddModifier(source, FloatModifier.ScalarModifier(amount));
        }

        /// <summary>
        /// Takes off every amount the source added.
        /// </summary>
        public void RemoveModifier(IModifierSource source)
        {
            Channel.RemoveModifier(source);
        }
    }
}
