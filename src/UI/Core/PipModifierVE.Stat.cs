using Gameplay.Utilities;

namespace UI.Core
{
    public partial class PipModifierVE
    {
        /// <summary>
        /// What the stat list sorts a pip by: additive before multiplicative, positive before
        /// negative, then by size.
        /// </summary>
        public class StatModifierInfo
        {
            public bool isAdditive;
            public bool isPositive;
            public float value;
        }

        public StatModifierInfo _statModifier = new StatModifierInfo();

        public StatTagCollection.CachedStat Stat { get; private set; }

        /// <summary>
        /// Shows one active stat modifier: its description as the name and its amount as the value.
        /// </summary>
        public void SetStat(StatTagCollection.CachedStat stat)
        {
            Stat = stat;
            var modifier = stat?.mod?.Mod;
            _statModifier = new StatModifierInfo
            {
                isAdditive = modifier != null && (modifier.Type == ModifierType.PrimaryAddend || modifier.Type == ModifierType.SecondaryAddend),
                isPositive = modifier != null && modifier.IsPositiveValue(),
                value = modifier is PrimitiveModifier<float> floatModifier ? floatModifier.Amount
                    : modifier is PrimitiveModifier<int> intModifier ? intModifier.Amount
                    : 0f
            };

            if (nameLabel != null)
            {
                nameLabel.text = stat?.mod?.Description() ?? string.Empty;
            }

            if (valueLabel != null)
            {
                valueLabel.text = _statModifier.value.ToString("0.##");
            }
        }

        /// <summary>
        /// Takes the pip out of its list and stops following its modifiable value.
        /// </summary>
        public void Dispose()
        {
            pipModifiable = null;
            modifiablePrimitive = null;
            RemoveFromHierarchy();
        }
    }
}
