using System.Collections.Generic;
using System.Text;

namespace Gameplay.Enhancements
{
    public partial class EnhancementEffectAsset
    {
        /// <summary>
        /// The effect as players read it: the descriptions of the modifiers the last activation
        /// applied (the first tier's before any activation), one a line.
        /// </summary>
        public string GetDescription()
        {
            IEnumerable<StatMod> modifiers = LastActiveStatModsCache;
            if (modifiers == null && SuccessfulEffects != null && SuccessfulEffects.Length > 0)
            {
                modifiers = SuccessfulEffects[0].Modifiers;
            }

            if (modifiers == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            foreach (var modifier in modifiers)
            {
                var line = modifier?.Description();
                if (string.IsNullOrEmpty(line))
                {
                    continue;
                }

                if (builder.Length > 0)
                {
                    builder.Append('\n');
                }

                builder.Append(line);
            }

            return builder.ToString();
        }
    }
}
