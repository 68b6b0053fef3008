using System.Collections.Generic;
using Gameplay.Utilities;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The attribute stats of a module or carryable: each modifier source keeps its own modifier,
    /// and an ability is on while any source's modifier enables it.
    /// </summary>
    public class AttributeStatCollection : MonoBehaviour
    {
        private readonly Dictionary<IModifierSource, AttributeModifier> _modifiers = new Dictionary<IModifierSource, AttributeModifier>();

        /// <summary>
        /// The modifier that <paramref name="source"/> applies to this collection, made on first use.
        /// </summary>
        public AttributeModifier Modifier(IModifierSource source)
        {
            if (!_modifiers.TryGetValue(source, out var modifier))
            {
                modifier = new AttributeModifier();
                _modifiers[source] = modifier;
            }
            return modifier;
        }

        /// <summary>
        /// Drops everything <paramref name="source"/> applied.
        /// </summary>
        public void RemoveModifier(IModifierSource source)
        {
            _modifiers.Remove(source);
        }

        public bool HasAbility(ResourceAssets.Attributes.Abilities ability)
        {
            foreach (var modifier in _modifiers.Values)
            {
                if (modifier.abilities.Contains(ability)) return true;
            }
            return false;
        }
    }

    /// <summary>
    /// What one source changes in an <see cref="AttributeStatCollection"/>.
    /// </summary>
    public class AttributeModifier
    {
        public readonly HashSet<ResourceAssets.Attributes.Abilities> abilities = new HashSet<ResourceAssets.Attributes.Abilities>();

        public AttributeModifier EnableAbility(ResourceAssets.Attributes.Abilities ability)
        {
            abilities.Add(ability);
            return this;
        }
    }
}
