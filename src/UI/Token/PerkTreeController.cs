/*
 * Owns one PerkTree per tree definition and records which tree views have loaded. It fires
 * OnAllTreesReady once the number of loaded non-codex views matches the number of trees. It also
 * sends loadout changes to every tree for a refresh, forwards upgrade and degrade requests to the
 * tiles, and disposes the trees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using PlayFab.ClientModels;
using Client.Player;
using Client.Player.Interactions;
using Gameplay.Perks;
using ResourceAssets;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

namespace UI.Token
{
    public class PerkTreeController : IDisposable
    {
        public Dictionary<PerkTreeDef, PerkTree> trees = new();

        public TokenTerminalEvents _events;

        public Dictionary<PerkTreeVE, bool> TreeStates = new();
        
        public Action OnAllTreesReady;

        public void OnPerkLoadoutChanged()
        {
            foreach (var tree in trees)
            {
                tree.Value.UpdateTree();
            }
        }

        public void OnTreeLoaded(PerkTreeVE tree)
        {
            // TryAdd inserts a tree the first time it loads, and the assignment marks a known tree
            // as loaded again.
            TreeStates.TryAdd(tree, true);

            TreeStates[tree] = true;

            if(tree.InCodex)
                return;
            
            // Codex trees return before this check and are not counted, so the ready event waits
            // until the number of loaded non-codex trees equals the number of trees owned.
            if (TreeStates.Count(kvp => kvp.Value && !kvp.Key.InCodex) != trees.Count)
                return;

            // Each tree subscribes again for external page links, since handling a link drops all
            // subscriptions.
            foreach (var t in trees)
            {
                t.Value.TreeReady();
            }
            
            OnAllTreesReady?.Invoke();
        }

        /// <summary>
        /// Only the views listed in SpendPerks.treeViews are revalidated, each through its own
        /// variable group.
        /// </summary>
        public void Revalidate()
        {
            foreach (var tree in _events.SpendPerks.treeViews)
            {
                _events.VariableGroups[tree].Revalidate(true);
            }
        }

        /// <summary>
        /// Upgrades happen only from the Available state, while degrade requests are passed through
        /// without any state check.
        /// </summary>
        public void TryUpgrade(PerkBuffItemVE perkVE)
        {
            if (perkVE.State == PerkBuffItemVE.PerkState.Available)
                perkVE.Upgrade();
        }

        public void TryDegrade(PerkBuffItemVE perkVE)
        {
            perkVE.Degrade();
        }

        public void Dispose()
        {
            foreach (var tree in trees)
            {
                tree.Value.Dispose();
            }
        }
    }
}
