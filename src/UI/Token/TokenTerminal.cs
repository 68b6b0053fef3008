/*
 * A MonoBehaviour for the token terminal screen. Start waits until the third tree view has static
 * data and two tabs are active, then initialises the trees. The terminal handles the loadout radio
 * buttons and passes tile upgrades and degrades to every tree through the tree controller. It also
 * shows the total points and adds or removes interaction prompts as it is activated or
 * deactivated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Profile;
using Client.Player.Interactions;
using Gameplay.Perks;
using UI.Core;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UIElements;
using Debug = UnityEngine.Debug;

namespace UI.Token
{
    public class TokenTerminal : MonoBehaviour, IActivateUpdate
    {
        public InteractionInfo InteractionInfo;
        public const string LOADOUT_ROLE = "loadout-role";
        public bool LookupOnly;
        public PerkTreeController treeController;

        public Label mainLabel;

        public TabsRibbon tabs;
        public UIDocument doc;
        public bool _ready;

        public bool _showingInteractionInfo = false;
        public int _tokenTerminalTabIndex;

        public TokenTerminalEvents Events => treeController._events;

        public List<PerkTreeVE> perkTrees = new();

        public RadioButtonGroup loadoutSelection;
        public Button resetButton;

        public IEnumerator Start()
        {
            // perkTrees needs at least three entries before this condition can be checked.
            yield return new WaitUntil(() => perkTrees[2]._.staticData != null && tabs.activatedTabs.Count == 2);

            InitializeTrees();
        }

        public void ChangeLoadoutCallback(ChangeEvent<int> evt)
        {
            TryChangeLoadout(evt.newValue);
        }

        /// <summary>
        /// Selecting the current loadout does nothing. A switch is applied only while the
        /// perk-trees tab is enabled and Loadouts allows the index. After a switch the buttons are
        /// refreshed.
        /// </summary>
        public void TryChangeLoadout(int index)
        {
            if (loadoutSelection.value == index)
                return;

            if (!tabs.disabledTabs.Contains((int)TokenTerminalTabs.PERK_TREES) &&
                Loadouts.Main.IsValidSwitch(index))
            {
                Loadouts.Main.ApplyLoadout(index);
                UpdateLoadoutButtons();
                return;
            }

            Debug.Log("Invalid loadout change!");
        }

        /// <summary>
        /// The counter walks the radio buttons and the loadout list together. It assumes the
        /// buttons follow the loadout order and that there are at least as many loadouts as
        /// buttons.
        /// </summary>
        public void UpdateLoadoutButtons()
        {
            List<PerkLoadout> loadouts = Loadouts.Main.perkLoadouts;
            int i = 0;

            loadoutSelection.Query<RadioButton>().ForEach(button =>
            {
                loadouts[i].ApplyDataToButton(button);

                button.SetValueWithoutNotify(loadoutSelection.value == i);
                button.SetEnabled(Loadouts.Main.IsValidSwitch(i));
                i++;
            });
        }

        public void FinalizeTrees()
        {
            foreach (var tree in perkTrees)
            {
                tree._.FinalValidation();
            }
        }

        /// <summary>
        /// A change to one buff is handled by UpdateBuff in every tree, not only in the tree that
        /// owns it.
        /// </summary>
        public void BuffUpgraded(PerkBuffItemVE perk)
        {
            foreach (var tree in treeController.trees)
            {
                var treeDef = tree.Value;
                treeDef.UpdateBuff(perk);
            }
        }

        public void BuffDegraded(PerkBuffItemVE perk)
        {
            foreach (var tree in treeController.trees)
            {
                var treeDef = tree.Value;
                treeDef.UpdateBuff(perk);
            }
        }

        public void ResetPerkBuffs()
        {
            Events.SpendPerks.ResetAllTreesFromState();
        }

        public void UpdateLeftSide()
        {
            mainLabel.text = $"{Events.TotalPointsBeingSpent()}/{Events.TotalPointsAvailable()}";
        }

        /// <summary>
        /// Disposing the controller disposes each tree, and each dispose clears all
        /// ExternalPageRequest subscriptions.
        /// </summary>
        public void OnDestroy()
        {
            InspectorEmitter.EmitOne();
            treeController.Dispose();
        }

        public void OnTabSelected(int tab)
        {
            _tokenTerminalTabIndex = tab;
        }

        /// <summary>
        /// While the flag is false, activation adds the interaction info prompt. When it is true,
        /// the flag is cleared and a perk-trees info event is published instead.
        /// </summary>
        public void Activate()
        {
            if (_showingInteractionInfo == false)
            {
                EventBus<InteractionsAddEvent>.Publish(new InteractionsAddEvent(new[] { InteractionInfo }));
                return;
            }

            _showingInteractionInfo = false;
            EventBus<InteractionsInfoEvent>.Publish(new InteractionsInfoEvent("perk-trees"));
        }

        public void Deactivate()
        {
            EventBus<InteractionsRemoveEvent>.Publish(new InteractionsRemoveEvent());
        }


        public void UpdateTrees()
        {
            treeController.Revalidate();
        }
    }
}
