/*
 * Defines a perk buff asset with its tree placement, levels, prerequisites and display type.
 * Extension methods answer per-buff questions (affordability, bought state, current level, mods,
 * icon) by asking GameSession.Player, so the answers describe the local session player rather than
 * the asset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Gameplay.Utilities;
using ResourceAssets;
using UnityEngine;
using IDescriptiveModifierSource = Gameplay.Utilities.IDescriptiveModifierSource;

namespace Gameplay.Perks
{
    [Serializable]
    [CreateAssetMenu(menuName = "SYSALIN/Player Profile/PerkBuff")]
    public partial class PerkBuff : SelfReferencingScriptableObject, IDescriptiveModifierSource {
        public string DisplayName
        {
            // Returns the asset GUID as text, not a human-readable name.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => assetGuid.ToString();
        }
        public List<PerkBuffRef> RequiredFor;
        public PerkBuffTarget Target;
        public PerkDisplayType DisplayType;
        public List<PerkBuffLevel> Levels;
        public bool BuyingDisabled;
        
        /// <summary>
        /// Range only limits the inspector slider to rows 0–7 here and columns 0–2 below. Values
        /// set from code are not clamped.
        /// </summary>
        [Range(0, 7)]
        public int Row;

        [Range(0, 2)]
        public int Column;

        #region Public Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHeader() {
            // The header and the description both come from the same descriptive modifier source.
            return GetDescriptiveModifierSource().GetDescriptiveModifierHeader();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDescription() {
            return GetDescriptiveModifierSource().GetDescription();
        }
        #endregion
    }

    public static class PerkBuffExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanAfford(this PerkBuff buff) {
            return GameSession.Player.Points.Data.CanAfford(buff);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetBuffLevel(this PerkBuff buff) {
            return GameSession.Player.PerkBuffLevelsHandler.GetBuffLevel(buff);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PerkIsActive(this PerkBuff perk) {
            // Level 0 means inactive; any positive level reported by the local player's handler
            // counts as active.
            return perk.GetBuffLevel() > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<StatMod> GetMods(this PerkBuff buff) {
            return GameSession.Player.PerkBuffLevelsHandler.GetMods(buff);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Completed(this PerkBuff buff) {
            return GameSession.Player.Points.Data.Bought(buff);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Sprite GetIcon(this PerkBuff buff) {
            // Mastery, Amp and Hacker buffs show the logo tied to the local user's cloud ID. Every
            // other type shows a sprite for the buff's current level.
            return buff.DisplayType is PerkDisplayType.Mastery or PerkDisplayType.Amp or PerkDisplayType.Hacker
                ? SYSALIN.Objects.ItemRef.GetModLogoFromLocalUserId(GameSession.Player.GetCloudID())
                : buff.GetBuffLevel().ToSprite();
        }
    }
}
