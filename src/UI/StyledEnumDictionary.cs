namespace UI
{
    using System.Collections.Generic;
    using System;
    using UnityEngine;
    using UnityEngine.UIElements;


    /// <summary>
    /// Allows you to given an enum value (binary or independant) link it with a VisualElement to later retreve the styles
    /// </summary>
    /// <typeparam name="TEnum"></typeparam>
    public class StyleFlagDictionary<TEnum> : Dictionary<TEnum, string> where TEnum : Enum
    {
        /// <summary>
        /// Adds a key for every enum value except those named none or all, in any case. For
        /// example, prefix "perk" and value Fire map to "perk-fire". Rerunning overwrites existing
        /// keys.
        /// </summary>
        public void PopulateEnumValues(string stylePrefix)
        {
            foreach (var value in Enum.GetValues(typeof(TEnum)))
            {
                TEnum flag = (TEnum)value;

                if (flag.ToString().ToLower() == "none" || flag.ToString().ToLower() == "all")
                {
                    continue;
                }

                this[flag] = $"{stylePrefix}-{flag.ToString().ToLower()}";
            }
        }

        public void UpdateStyle(VisualElement ve, TEnum flags)
        {
            foreach (var entry in this)
            {
                // HasFlag would always be true for a zero value, which is the effect of none being
                // skipped. Values that share bits with flags also match.
                if (flags.HasFlag(entry.Key))
                {
                    ve.AddToClassList(entry.Value);
                }
                else
                {
                    ve.RemoveFromClassList(entry.Value);
                }
            }
        }
    }
}
