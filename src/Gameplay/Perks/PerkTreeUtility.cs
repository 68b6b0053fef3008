/*
 * Checks a player's perk tree choices against the UI rules. PerkMeetsRequirements tests one perk's
 * prerequisites within its tree. ValidatePerkTree walks every buying item in sorted order and
 * totals the spent points. It throws InvalidOperationException as soon as a row or hero-perk rule
 * is broken; otherwise it returns the points and the hero line. The static dictionaries are shared
 * by every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Gameplay.Utilities;
using UI.Token;
using UnityEngine;

namespace Gameplay.Perks
{
    public static class PerkTreeUtility
    {
        public static Dictionary<PerkTreeVE, List<List<PerkBuffItemVE>>> PerkTreeMap = new ();
        
        public static Dictionary<EPerkTree, PerkBuff> HeroPerks = new ();
        public static Dictionary<EPerkTree, PerkBuffItemVE> HeroPerkVEs = new ();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PerkMeetsRequirements(PerkBuffItemVE perk) {
            // A null RequiredFor counts as met, and an empty one passes too, since All is true on
            // no items. Otherwise every listed perk must have a level above 0.
            return perk.PerkBuff.RequiredFor?.All(requiredFor => {
                PerkBuffItemVE requiredForPerk = perk.PerkTree.PerkBuffs.FirstOrDefault(item => requiredFor.data == item.PerkBuff);

                // A listed perk that is missing from this tree is a data error, so this throws
                // rather than returning false.
                if (requiredForPerk == null) {
                    throw new InvalidOperationException("Perk " + perk.PerkBuff.name + " is required for Perk " + requiredFor.data.name + " but that's not included in this Perk Tree: " + perk.PerkTree.PerkTree.name);
                }

                return requiredForPerk.BuffLevel > 0;
            }) ?? true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PerkTreeValidationResult ValidatePerkTree(PerkTreeVE tree) {
            int pointsSpent = 0;
            var perkRows = new Dictionary<int, int>();
            
            // Starts from the line that matches which panel tree was passed in. Hero perks with a
            // level or spent points can replace it below.
            HeroPerkSelection heroPerkSelection = (tree == HeroPerksPanelController.Instance.HawkPerkTree) ? HeroPerkSelection.Hawk : (tree == HeroPerksPanelController.Instance.PiercePerkTree) ? HeroPerkSelection.Pierce : HeroPerkSelection.None;
            GUIDUnion heroPerkGUID = HeroPerkPerkTreeIntegration.HeroPerkGUIDBySelection[heroPerkSelection];
            
            // Becomes true once any hero perk has a level or spent points; after that, a second
            // leveled hero perk throws.
            bool hasPointsSpentInHeroPerkRow = false;
            // Rows are marked 0 (seen, no leveled hero perk) or 1 (holds a leveled hero perk), so
            // the outcome depends on the visitor's sorted order. For example, in the Hawk tree, a
            // row-2 hero perk with level 1 and one point marks row 2 as 1, and a player perk
            // visited after it in row 2 then throws at the lock check.
            tree.VisitBuffBuyingVEsSorted(perkBuffItem => {
                pointsSpent += perkBuffItem.PurchasePointsSpent;
                
                // If the player has purchased ever a point in a row, the row must be unlocked.
                // Thus, a skip is not possible. "Intermediary" rows have already been evaluated, and
                // a skip was found, so its entire evaluation is invalid. The purpose of this check is
                // to catch such a case without having to consider intermediary rows and/or validate the row as a whole.
                bool isLocked = perkRows.TryGetValue(perkBuffItem.PerkBuff.Row, out int heroSelections) && heroSelections == 1;
                // Any later item in a row marked 1 throws here, before its target is examined.
                if (isLocked)
                    throw new InvalidOperationException("The player's Perk Tree buffs do not meet the UI requirements. The player should not be able to select a perk buff in a locked row.");

                // Validate the Hero Perk
                switch (perkBuffItem.PerkBuff.Target) {
                    case PerkBuffTarget.Hero:
                        // Can't select more than one Hero Perk per row, or more than one Hero Perk with activations.
                        // Can select one Hero Perk per row, even if they don't have activations.
                        if ((perkRows.TryGetValue(perkBuffItem.PerkBuff.Row, out heroSelections) && heroSelections > 0)
                            || (perkBuffItem.BuffLevel > 0 && hasPointsSpentInHeroPerkRow)) {
                            throw new InvalidOperationException("The player's Perk Tree buffs do not meet the UI requirements. The player should not be able to select two Hero Perks in the same row.");
                        }
                        
                        // Validate the GUID if they purchased a point in the perk; the UI only stores non-GUIDs for perks in development
                        bool didPurchasedHeroPerkInPersistentRow = perkBuffItem.PurchasePointsSpent > 0;
                        if (didPurchasedHeroPerkInPersistentRow && perkBuffItem.PerkBuff.assetGuid != heroPerkGUID)
                        {
                            throw new InvalidOperationException("The player's Perk Tree buffs do not meet the UI requirements. The player should not be able to select a Hero Perk from a different line.");
                        }

                        if (perkBuffItem.BuffLevel > 0)
                        {
                            // A leveled hero perk sets the line from its own GUID, falling back to
                            // None for any other GUID, and then locks its row.
                            heroPerkSelection = (perkBuffItem.PerkBuff.assetGuid == HeroPerkPerkTreeIntegration.HeroPerkGUIDBySelection[HeroPerkSelection.Hawk]) ? HeroPerkSelection.Hawk : (perkBuffItem.PerkBuff.assetGuid == HeroPerkPerkTreeIntegration.HeroPerkGUIDBySelection[HeroPerkSelection.Pierce]) ? HeroPerkSelection.Pierce : HeroPerkSelection.None;
                            hasPointsSpentInHeroPerkRow = true;
                            perkRows[perkBuffItem.PerkBuff.Row] = 1;
                        } else if ((perkBuffItem.PurchasePointsSpent > 0 && perkBuffItem.PerkBuff.assetGuid == HeroPerkPerkTreeIntegration.HeroPerkGUIDBySelection[HeroPerkSelection.Hawk]) || (perkBuffItem.PurchasePointsSpent > 0 && perkBuffItem.PerkBuff.assetGuid == HeroPerkPerkTreeIntegration.HeroPerkGUIDBySelection[HeroPerkSelection.Pierce])) {
                            hasPointsSpentInHeroPerkRow = true;
                            heroPerkSelection = (perkBuffItem.PerkBuff.assetGuid == HeroPerkPerkTreeIntegration.HeroPerkGUIDBySelection[HeroPerkSelection.Hawk]) ? HeroPerkSelection.Hawk : (perkBuffItem.PerkBuff.assetGuid == HeroPerkPerkTreeIntegration.HeroPerkGUIDBySelection[HeroPerkSelection.Pierce]) ? HeroPerkSelection.Pierce : HeroPerkSelection.None;
                            perkRows[perkBuffItem.PerkBuff.Row] = 0;
                        } else {
                            perkRows[perkBuffItem.PerkBuff.Row] = 0;
                        }
                        
                        break;
                    case PerkBuffTarget.Player:
                        // A player perk only registers its row and never locks one.
                        if (!perkRows.ContainsKey(perkBuffItem.PerkBuff.Row)) {
                            perkRows[perkBuffItem.PerkBuff.Row] = 0;
                        } else if (perkRows[perkBuffItem.PerkBuff.Row] == 1) {
                            if (perkBuffItem.BuffLevel != 0) {
                                throw new InvalidOperationException("The player's Perk Tree buffs do not meet the UI requirements. The player should not be able to select any Player Perks in a row where they selected a Hero Perk.");
                            }
                        }
                        break;
                }
            });

            // heroPerkSelection is whatever the last matching hero perk set, or the panel's line
            // if no hero perk set one.
            return new PerkTreeValidationResult(pointsSpent, heroPerkSelection);
        }

        public struct PerkTreeValidationResult
        {
            public int       pointsSpent;
            public HeroPerkSelection heroPerkSelection;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PerkTreeValidationResult(int pointsSpent, HeroPerkSelection heroPerkSelection) {
                this.pointsSpent = pointsSpent;
                this.heroPerkSelection = heroPerkSelection;
            }
        }
    }
}
