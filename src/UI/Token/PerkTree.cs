/*
 * Binds one gameplay perk tree to its PerkTreeVE. Init caches each slot's tile and tooltip maker
 * by PerkBuff, wires the class tooltip to the spend-perks popup, and fills the tiles from stored
 * player data through UpdateTree. UpdateBuff resets the tiles after a buff change and revalidates
 * the tree and every variable group. ContextInfoMaker builds the hover tooltip for one perk, with
 * a hold-to-upgrade action. Inject should run before Init, because each ContextInfoMaker copies
 * the localization provider when it is created.
 */
using System;
using System.Collections.Generic;
using Client.Player.Interactions;
using Gameplay.Perks;
using UI.Core;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UIElements;
using Debug = UnityEngine.Debug;

namespace UI.Token
{
    public class PerkTree : IUIInjection<ILocalizationProvider>
    {
        /// <summary>
        /// Keyed by PerkBuff. Only the first tile and maker per buff are kept, so repeated Init
        /// calls do not replace them.
        /// </summary>
        public Dictionary<PerkBuff, PerkBuffItemVE> _perkVEs = new();
        public Dictionary<PerkBuff, ContextInfoMaker> _perkContextInfos = new();

        public ILocalizationProvider localization;

        public TokenTerminalEvents events;

        public PerkTreeVE treeVe;
        public Gameplay.Perks.PerkTree perkTreeClass;

        private EventCallback<MouseUpEvent> _classTooltipMouseUp;

        public void Init(Gameplay.Perks.PerkTree perkTreeClass, PerkTreeVE treeVe, TokenTerminalEvents events, PopUpVE popup, bool lookup = false)
        {
            this.perkTreeClass = perkTreeClass;
            this.treeVe = treeVe;
            this.events = events;

            treeVe.Init(events);
            treeVe.PerkTreeAttr = perkTreeClass.EPerkTree;

            foreach (var buff in perkTreeClass.BuffRows)
            {
                foreach (var perk in buff.Row)
                {
                    if (!_perkVEs.ContainsKey(perk.perk))
                        _perkVEs.Add(perk.perk, perk.ve);

                    if (!_perkContextInfos.ContainsKey(perk.perk))
                        _perkContextInfos.Add(perk.perk,
                            new ContextInfoMaker
                            {
                                localization = localization,
                                _ve = perk.ve,
                                _buff = perk.perk,
                            });
                }
            }

            // The previous handler is removed first, so repeated Init calls leave a single
            // trickle-down handler on the class tooltip.
            if (_classTooltipMouseUp != null)
                treeVe.ClassTooltip.UnregisterCallback(_classTooltipMouseUp, TrickleDown.TrickleDown);
            _classTooltipMouseUp = _ => popup.OpenSpendPerksOfTree(this, lookup);
            treeVe.ClassTooltip.RegisterCallback(_classTooltipMouseUp, TrickleDown.TrickleDown);

            // ClearTree resets the tiles that have data before UpdateTree fills them again.
            treeVe.ClearTree();

            UpdateTree();

            // Unsubscribing before subscribing keeps this tree subscribed only once.
            EventBus<ExternalPageRequest>.Unsubscribe(HandleExternPageLink);
            EventBus<ExternalPageRequest>.Subscribe(HandleExternPageLink);
        }

        public void TreeReady()
        {
            EventBus<ExternalPageRequest>.Unsubscribe(HandleExternPageLink);
            EventBus<ExternalPageRequest>.Subscribe(HandleExternPageLink);
        }

        public void Dispose()
        {
            // UnsubscribeAll clears every ExternalPageRequest handler, including those of other
            // trees.
            EventBus<ExternalPageRequest>.UnsubscribeAll();
        }

        /// <summary>
        /// All handlers are dropped first, even when the request type does not match. Only one
        /// request is therefore handled until Init or TreeReady subscribes again. A matching
        /// request finds the tile by row and column in the current tree, publishes a tutorial event
        /// with the tile's bounds and clip length, and then opens the perk preview.
        /// </summary>
        private void HandleExternPageLink(ExternalPageRequest request)
        {
            EventBus<ExternalPageRequest>.UnsubscribeAll();

            if (request.t != EventType.External_Perk_Tree_Link)
                return;

            Debug.Log($"ExternalPageRequest: {request.t}");

            var perk = events.SpendPerks.CurrentTree.BuffRows[request.row].Row[request.column];
            EventBus<TutorialEvent>.Publish(new TutorialEvent(perk.ve.worldBound, request.lfr.Localization.clipLength));
            events.PerkPreviewClicked(perk);
        }

        /// <summary>
        /// UpdateBuff resets the changed tile and every cached tile of the same display type. It
        /// zeroes the points spent and sets the last spent row to -1. Each tile's Update then
        /// recomputes its state. Connectors are rebuilt for the changed tile before the tree and
        /// all variable groups revalidate.
        /// </summary>
        public void UpdateBuff(PerkBuffItemVE perkVE)
        {
            perkVE.ResetPerk();

            foreach (var kvp in _perkVEs)
            {
                if (kvp.Key.DisplayType == perkVE.PerkData.DisplayType)
                {
                    kvp.Value.ResetPerk();
                }
            }

            var variableGroup = events.SpendPerks;
            variableGroup.CurrentTree.PointsSpent = 0;
            variableGroup.CurrentTree.LastRowWithSpentPoint = -1;


            foreach (var perkbuff in perkTreeClass.BuffRows)
            {
                foreach (var buff in perkbuff.Row)
                {
                    buff.ve.Update(true);
                }
            }

            treeVe.ConnectPerksRequiring(perkVE);

            treeVe.Validate();

            foreach (var varGroups in events.VariableGroups)
            {
                varGroups.Value.Revalidate(true);
            }
        }

        /// <summary>
        /// Each slot prefers the player's stored buff; when GetPerk returns null, the slot keeps
        /// its existing context. A context that is not a PerkBuff becomes null through `as`, which
        /// hides the tile. The tree's variable group is revalidated once all slots are done,
        /// followed by the final validation and pending hints.
        /// </summary>
        public void UpdateTree()
        {
            foreach (var buff in perkTreeClass.BuffRows)
            {
                foreach (var perkdata in buff.Row)
                {
                    var perkbuff = DataFacility.controller.data.playerData.perkBuffs.GetPerk(perkdata.perk.PerkID);
                    if( perkbuff != null)
                        perkdata.context = perkbuff;

                    perkdata.ve.Init(perkdata.context as PerkBuff, events);
                    // SetPerkData sets Row and Column on the mapped tile and runs Init on it
                    // again.
                    treeVe.SetPerkData(perkdata.context as PerkBuff, perkdata.row, perkdata.column);

                    {
                        perkdata.ve.MakeConnections(perkdata.requiredForMe);

                        perkdata.ve.Update(true);
                    }
                }
            }

            events.VariableGroups[treeVe].Revalidate(true);

            treeVe.FinalValidation();

            HintsController.main.ShowAndBlockPendingHints();
        }

        //<inheritdoc />
        public void Inject(ILocalizationProvider provider)
        {
            localization = provider;
        }
    }

    /// <summary>
    /// Builds and holds the context-info tooltip for one perk. Remake replaces the tooltip by
    /// unregistering the current one before building a new one.
    /// </summary>
    public class ContextInfoMaker : IToolTipDataProvider<ContextHoverData>
    {
        public ILocalizationProvider localization;

        public ContextHoverData __tooltipData;

        public PerkBuffItemVE _ve;
        public PerkBuff _buff;

        public ContextInfoInstance contextInfo;

        public ContextHoverData TooltipData
        {
            get => __tooltipData;
            set
            {
                __tooltipData = value;
            }
        }

        public void Dispose()
        {
            ContextInfoData.Unregister(contextInfo);
        }

        public void Remake()
        {
            Dispose();
            MakeContext();
        }

        /// <summary>
        /// Holding the key calls TryToUpgrade on the tile's events, with a key tolerance of 0.8 and
        /// 1.5 times the standard hold time. The new instance is stored so that Dispose can
        /// unregister it later.
        /// </summary>
        public void MakeContext()
        {
            var c = new ContextInfoData(
                $"...", SPRITE_BASED.contextHoverWidgetChange,
                localization.Manager.GetCurrentText(localization.Localization.LoreScreen),
                ComposeBodyString(_buff), Gameplay.Player.ESP.Hard_B, Gameplay.Player.ESP.Hard_C,
                holdInteractionEvent: _ve._events.TryToUpgrade,
                keyTolerance: .8f, time2Hold: Client.Player.Interactions.Constants.INTERACTION_TIME * 1.5f);
            contextInfo = new ContextInfoInstance(c);
            contextInfo.CreateContextInfoInteraction();
            __tooltipData = new ContextHoverData(Vector2.zero, c, contextInfo);
        }

        public string ComposeBodyString(PerkBuff buff)
        {
            return ComposeBodyStringEnglish(buff);
        }

        /// <summary>
        /// Builds the body as the buff name, a blank line, then the first ability and its type
        /// label. The type label comes from the increase type when AccumulateLevelByAbility is set,
        /// and from the first ability's type otherwise. A per-level line follows when LowestValue
        /// is not 0; for example, a HighestValue of 30 and a MaxLevel of 3 add "10%". It needs at
        /// least one ability.
        /// </summary>
        public string ComposeBodyStringEnglish(PerkBuff buff)
        {
            var str = "";

            str += localization.Manager.GetCurrentText(localization.Localization
                .PerkTreeContext(buff.BuffName, Localization.ContextPerkTreeKeys.BuffName));
            str += "\n";
            str += "\n";

            var abilities = buff.BuffAbilities;

            str += localization.Manager.GetCurrentText(localization.Localization
                .PerkTreeContext(abilities[0].Ability, Localization.ContextPerkTreeKeys.BuffAbility));
            str += " ";

            if (buff.AccumulateLevelByAbility)
                str += localization.Manager.GetCurrentText(localization.Localization.PerkTreeContext(
                    ResourceAssets.PerkTreeRef.PerkIncreaseTypeStrings(buff.PerkIncreaseType),
                    Localization.ContextPerkTreeKeys.BuffType));
            else
                str += localization.Manager.GetCurrentText(localization.Localization.PerkTreeContext(
                    ResourceAssets.PerkTreeRef.PerkLevelTypeStrings(abilities[0].AbilityType),
                    Localization.ContextPerkTreeKeys.BuffType));


            str += "";

            if (buff.LowestValue != 0)
            {
                str += "\n";
                str += $"{buff.HighestValue / buff.MaxLevel}";
                str += "%";
            }

            return str;
        }
    }
}
