using System;

namespace Gameplay.Tags
{
    /// <summary>
    /// A tag named in a text (as a &lt;TagName/&gt; placeholder) together with the stat it changes
    /// while it is carried, so the text can say what the tag does.
    /// </summary>
    [Serializable]
    public class TagModifier
    {
        public CsTag tag;

        /// <summary>
        /// The stat the tag changes; null for a tag that only names something.
        /// </summary>
        public TagModifiedStat isModifying;

        /// <summary>
        /// What the change is called in perk texts; empty falls back to the stat's name.
        /// </summary>
        public string perkDescription;

        public string GetPerkDescription()
        {
            if (!string.IsNullOrEmpty(perkDescription))
            {
                return perkDescription;
            }

            return isModifying != null ? isModifying.name : string.Empty;
        }
    }

    /// <summary>
    /// A stat a tag changes: its name, the amount it changes by (negative for a reduction) and the
    /// unit the amount is shown in.
    /// </summary>
    [Serializable]
    public class TagModifiedStat
    {
        public string name;
        public float DefaultValue;
        public string unit;
    }
}
