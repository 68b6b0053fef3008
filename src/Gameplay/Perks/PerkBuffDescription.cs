using System.Text;

namespace Gameplay.Perks
{
    /// <summary>
    /// The header and description of a perk, worked out from its name and its levels' mods.
    /// </summary>
    public class PerkBuffDescription
    {
        private readonly PerkBuff _buff;

        public PerkBuffDescription(PerkBuff buff)
        {
            _buff = buff;
        }

        public string GetDescriptiveModifierHeader()
        {
            return _buff.DisplayName;
        }

        /// <summary>
        /// One line per mod of each level, in level order.
        /// </summary>
        public string GetDescription()
        {
            var text = new StringBuilder();
            if (_buff.Levels == null)
            {
                return string.Empty;
            }

            foreach (PerkBuffLevel level in _buff.Levels)
            {
                if (level?.Mods == null)
                {
                    continue;
                }

                foreach (StatMod mod in level.Mods)
                {
                    string line = mod?.Description();
                    if (!string.IsNullOrEmpty(line))
                    {
                        text.AppendLine(line);
                    }
                }
            }

            return text.ToString().TrimEnd();
        }
    }
}
