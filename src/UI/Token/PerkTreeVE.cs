/*
 * A tree view that lays tiles out in a 5 by 6 map, with null entries for empty slots, and hands
 * itself to DataFacility to fill requirements. DelayedSetup adds the fill, gradient, diamond,
 * points label and class-tooltip elements, then validates and subscribes to SpendPerks events.
 * Validation runs each tile's Validate, recounts the points spent and moves the diamond in
 * proportion. ConnectPerksRequiring decides how each connector between required perks is drawn.
 * Init must set the events before setup, because the map and the delayed setup read _events.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay;
using Gameplay.Perks;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using Debug = UnityEngine.Debug;
using System;
using Client.Player.Interactions;
using PlayFab;

namespace UI.Token
{
    public class PerkTreeVE : StateVE, NavigatableVE, IDisposable
    {
        public const string TREE_FILLED = "perktree-filled";
        public const string HERO_SELECTION = "perk-hero-selection";

        public Action OnTreeReady;
        public Action<PerkTreeVE> OnTreeLoaded;
        public TokenTerminalEvents _events;

        public EventVariable<EPerkTree> PerkTree;

        public List<List<PerkBuffItemVE>> PerkMap { get; set; } = new List<List<PerkBuffItemVE>>();

        public List<PerkBuffItemVE> _perksVEs = new List<PerkBuffItemVE>();

        public VisualElement _fillMask;
        public VisualElement _fill;
        public VisualElement _gradient;
        public VisualElement _diamond;

        public Label _pointsSpentLabel;
        public Label _classNameLabel;

        public readonly int _rowUnlockRequirement = 10;

        public int _pointsSpent = 0;

        public new class UxmlTraits : VisualElement.UxmlTraits
        {
            public UxmlEnumAttributeDescription<EPerkTree> PerkTreeAttr = new UxmlEnumAttributeDescription<EPerkTree>
                { name = "perk-type", defaultValue = EPerkTree.Malzier };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);
                var perk = ve as PerkTreeVE;
                perk.PerkTreeAttr = PerkTreeAttr.GetValueFromBag(bag, cc);
            }
        }

        public PerkTreeVE()
        {
            // The tree kind is bound one way and defaults to Malzier.
            PerkTree = new EventVariable<EPerkTree>(this, nameof(PerkTree), EPerkTree.Malzier)
            {
                bindingDirection = VariableGroup.BindingDirection.ONE_WAY,
            };
        }

        public bool _lockSetupCallbacks = true;
        /// <summary>
        /// Per-tile validation in Validate is skipped until this becomes true, except for codex
        /// views.
        /// </summary>
        public bool _allowPerkValidation = false;
        public bool InCodex;

        public void Setup(AttachToPanelEvent evt)
        {
            pickingMode = PickingMode.Ignore;

            DelayedSetup();
        }

        /// <summary>
        /// Codex views get the hero-selection class. LookupOnly views stop after building their
        /// elements, so they never validate or subscribe. Calling this again adds another set of
        /// these children, which is why Init checks _diamond first.
        /// </summary>
        public void DelayedSetup()
        {
            EnableInClassList(HERO_SELECTION, InCodex);

            UnRegister<AttachToPanelEvent>();

            var baseFrame = this.Q<VisualElement>(name: "frame");

            _fillMask = MakeVisualElementChild(baseFrame,
                new VisualElement() { name = "fill-mask", style = { maskImage = perkTreeMask } });

            _fill = MakeVisualElementChild(_fillMask, new VisualElement() { name = "fill" });

            _gradient = MakeVisualElementChild(baseFrame,
                new VisualElement() { name = "gradient" });

            _diamond = MakeVisualElementChild(this, new VisualElement() { name = "diamond" });

            _pointsSpentLabel =
                MakeLabelVisualChild(MakeVisualElementChild(baseFrame,
                        new SubtitleVE() { name = "subtitle" }),
                    new LabelVE() { name = "spentLabel", text = "0" });


            ClassTooltip = MakeVisualElementChild(baseFrame,
                new VisualElement() { name = "compare", pickingMode = PickingMode.Position });
            _classNameLabel = MakeLabelVisualChild(ClassTooltip,
                new LabelVE() { name = "label", text = "Click to see the class perk tree" });


            if (LookupOnly)
                return;

            Validate();
            Revalidate();

            Debug.Log("revalidated at startup");
            
            _allowPerkValidation = true;

            _events.SpendPerks.OnPerkLevelChanged += PerkLevelChanged;
            _events.SpendPerks.OnPointsChanged += PerkLevelFinalValidateChanged;

            // A row counts when no point has been spent yet (-1) or when it is at or above the
            // last row with a spent point. For example, with a last row of 2, rows 0 to 2 count
            // and row 3 does not.
            PointsToLastRow
                += (row => -1 == _events.SpendPerks.CurrentTree.LastRowWithSpentPoint || row <=
                    _events.SpendPerks.CurrentTree.LastRowWithSpentPoint);
        }

        public void Init(TokenTerminalEvents events)
        {
            _events = events;

            // 29 is the number of tiles SetupPerkMap creates (5 × 6 - 1 null slot). At that count
            // the map already exists, so setup runs at once, unless it already ran, instead of
            // being rebuilt and delayed.
            if (_perksVEs.Count == 29)
            {
                // _diamond is created by DelayedSetup, so a null value means setup has not run
                // yet.
                if (_diamond == null)
                    DelayedSetup();
                return;
            }

            // The first Init builds the map and requirements, then queues DelayedSetup on
            // InitOnDelay instead of running it at once.
            SetupPerkMap();
            SetupRequirements();
            InitOnDelay.Append(new DelayedOperation(DelayedSetup, 2, 0));
        }

        /// <summary>
        /// Both level handlers are removed, because PerkLevelChanged swaps itself for
        /// RevalidateOnLevel. Views that were never initialised return early.
        /// </summary>
        public void Dispose()
        {
            if (_events == null)
                return;

            _events.SpendPerks.OnPerkLevelChanged -= PerkLevelChanged;
            _events.SpendPerks.OnPerkLevelChanged -= RevalidateOnLevel;
            _events.SpendPerks.OnPointsChanged -= PerkLevelFinalValidateChanged;
        }

        private void RevalidateOnLevel(int level)
        {
            Revalidate();
        }

        /// <summary>
        /// Removes pending delayed operations and all child elements. PerkMap and _perksVEs keep
        /// their entries.
        /// </summary>
        public void Reset()
        {
            InitOnDelay.Clear();
            Clear();
        }

        /// <summary>
        /// Rows 3 and 4 leave column 2 as null, so the map holds 30 slots and 28 tiles. Each tile
        /// gets r-i and c-j classes for placement. Removing the Revalidate hook before adding it
        /// keeps a single subscription.
        /// </summary>
        public void SetupPerkMap()
        {
            for (var i = 0; i < 5; i++)
            {
                PerkMap.Add(new List<PerkBuffItemVE>());

                for (var j = 0; j < 6; j++)
                {
                    var perk = new PerkBuffItemVE();

                    if (j == 2 && i > 2)
                    {
                        PerkMap[i].Add(null);
                        continue;
                    }

                    perk.OnUpdated -= _events.SpendPerks.Revalidate;
                    perk.OnUpdated += _events.SpendPerks.Revalidate;

                    PerkMap[i].Add(perk);
                    _perksVEs.Add(perk);
                    perk.AddToClassList($"r-{i}");
                    perk.AddToClassList($"c-{j}");
                    Add(perk);
                }
            }
        }

        public void SetupRequirements()
        {
            DataFacility.controller.BuildMyStudio(PerkTreeDef, this);
        }

        /// <summary>
        /// The first level change enables validation and swaps this handler for a Revalidate
        /// handler, which Dispose unsubscribes.
        /// </summary>
        public void PerkLevelChanged(int level)
        {
            Validate();

            _allowPerkValidation = true;

            _events.SpendPerks.OnPerkLevelChanged -= PerkLevelChanged;
            _events.SpendPerks.OnPerkLevelChanged += RevalidateOnLevel;
        }

        /// <summary>
        /// The tile passed as updatedPerk is skipped. After the tile pass, the points spent are
        /// recounted whether or not tiles were validated. A null result stops before the diamond
        /// moves.
        /// </summary>
        public void Validate(PerkBuffItemVE updatedPerk = null)
        {
            if (_allowPerkValidation || InCodex == true)
                foreach (var perkVE in _perksVEs)
                {
                    if (perkVE == updatedPerk)
                        continue;

                    perkVE.Validate();
                }

            var validation = _events.SpendPerks.CurrentTree.CalculateNumberOfPointsSpentAndMaybeChangeState(true);

            if (validation == null) return;

            if (validation.maxed)
                _events.SpendPerks.CurrentTree.PointsSpent = 99;

            UpdateGradient(validation);
        }

        /// <summary>
        /// The handler is removed while Validate runs, so a points change raised during validation
        /// does not call back into FinalValidation. Adding it back leaves exactly one subscription.
        /// </summary>
        public void FinalValidation()
        {
            _events.SpendPerks.OnPointsChanged -= PerkLevelFinalValidateChanged;
            Validate();

            _events.SpendPerks.OnPointsChanged += PerkLevelFinalValidateChanged;
        }

        public void PerkLevelFinalValidateChanged(int level)
        {
            FinalValidation();
        }

        /// <summary>
        /// Each tile's own state is recomputed from the player's points before the tree-wide
        /// Validate runs.
        /// </summary>
        public void Revalidate()
        {
            for (int i = 0; i < _perksVEs.Count; i++)
            {
                _perksVEs[i].CheckOwnState();
            }

            Validate();
        }

        public void UpdatePointsSpentLabel()
        {
            var localization = _events.game.localization;
            var str = LocalizationManager.CurrentText(localization.Localization.PerkTree(GameManager.main.loc)
                .ElementAt((int)GetEPerkTreeFlavorText(PerkTree.Value)));

            // The label text reads as spent/total followed by the localized flavour text for the
            // tree kind.
            _pointsSpentLabel.text =
                $"{_events.SpentPoints(perkTreeClass.treeState)}/{_events.TotalPointsAvailable(perkTreeClass.treeState)} {str}";
        }

        /// <summary>
        /// The diamond is placed at a fraction of the frame height, topping out at 60 %. Example:
        /// with 15 of 30 max levels spent and a height of 400, top = 400 × 0.5 × 0.6 = 120. The
        /// position is 0 when the tree's max levels sum to 0.
        /// </summary>
        public void UpdateGradient(PerkTreeUtility.PerkTreeValidationResult result)
        {
            var height = this.Q<VisualElement>(name: "frame").worldBound.height;

            var total = _pointsToLastRow;
            _pointsSpent = result.pointsSpent;

            var pos = total > 0 ? (height * (((float)_pointsSpent / total * 60f) / 100)) : 0f;

            _diamond.style.top = new StyleLength(pos);
        }

        /// <summary>
        /// Finds the tiles whose required perk is this tile's perk, starting from a Down connector.
        /// For each one it rebuilds RequiredForRows from the map rows that hold the required perk,
        /// and hides the connector when that required tile is row-locked. When the tile is on row 3
        /// and a requirer has exactly one such row, the connector is cleared but stays visible, and
        /// the loop stops.
        /// </summary>
        public void ConnectPerksRequiring(PerkBuffItemVE perk)
        {
            var requiring =
                _perksVEs.FindAll(ve => ve.PerkData.PerkRequired == perk.PerkData);

            var connection = ConnectorStates.NONE;
            connection |= ConnectorStates.Down;

            var currentRow = perk.Row;

            var validRender = true;

            for (var i = 0; i < requiring.Count; i++)
            {
                var ve = requiring[i];
                var require = ve.PerkData;

                require.RequiredForRows.Clear();

                if (require.PerkRequired != null)
                    RowsRequired(require);

                void RowsRequired(PerkBuff perkR)
                {
                    for (var j = 0; j < PerkMap.Count; j++)
                    {
                        for (var k = 0; k < PerkMap[j].Count; k++)
                        {
                            if (PerkMap[j][k] == null)
                                continue;

                            if (perkR.PerkRequired == PerkMap[j][k].PerkData)
                            {
                                require.RequiredForRows.Add(j);
                            }
                        }
                    }

                    for (int row = 0; row < require.RequiredForRows.Count; row++)
                    {
                        if ((bool)(_perksVEs.Find(ve => ve.PerkData == perkR.PerkRequired)?.RowLocked))
                            validRender = false;
                    }
                }

                if (
                    currentRow == 3 && require.RequiredForRows.Count == 1
                )
                {
                    connection = ConnectorStates.NONE;
                    validRender = require.RequiredForRows.Count == 1;
                    break;
                }
            }

            perk._connector.UpdateWith(connection);
            perk._connector.style.display = validRender ? DisplayStyle.Flex : DisplayStyle.None;
        }

        /// <summary>
        /// Null tiles and links that already exist in either direction are ignored. Otherwise the
        /// link is stored on both tiles and the required tile's connector is redrawn.
        /// </summary>
        public void ConnectPerks(PerkBuffItemVE required, PerkBuffItemVE connected)
        {
            if (required == null || connected == null)
                return;

            foreach (var req in required.ConnectedPerks)
            {
                if (req == connected)
                    return;
            }

            foreach (var con in connected.RequiredPerks)
            {
                if (con == required)
                    return;
            }

            required.ConnectedPerks.Add(connected);
            connected.RequiredPerks.Add(required);

            ConnectPerksRequiring(required);
        }

        public void ValidatePerks()
        {
            _lockSetupCallbacks = false;
        }

        /// <summary>
        /// Empty slots and tiles with no data are skipped. The rest are reset and their connectors
        /// cleared.
        /// </summary>
        public void ClearTree()
        {
            foreach (var VEs in PerkMap)
            {
                foreach (var perkVE in VEs)
                {
                    if (perkVE == null || perkVE.PerkData == null)
                        continue;

                    perkVE.ResetPerk();
                    perkVE._connector.Clear();
                }
            }
        }

        /// <summary>
        /// Row and Column are set before Init, so any ready animation that Init triggers shows the
        /// right row.
        /// </summary>
        public void SetPerkData(PerkBuff data, int row, int column)
        {
            PerkMap[row][column].Row = row;
            PerkMap[row][column].Column = column;

            PerkMap[row][column].Init(data, _events);
        }

        /// <summary>
        /// Returns null for the empty slots.
        /// </summary>
        public PerkBuffItemVE GetPerkElement(int row, int column)
        {
            return PerkMap[row][column];
        }

        /// <summary>
        /// The codex flag is set before the loop, so tiles handled afterwards see codex mode in
        /// Init and OnClick. Each tile starts its ready animation, and each of those publishes a
        /// hold interaction.
        /// </summary>
        public void CodexMode()
        {
            _events.SpendPerks.InCodexMode = true;

            for (var i = 0; i < PerkMap.Count; i++)
            {
                for (var j = 0; j < PerkMap[i].Count; j++)
                {
                    if (PerkMap[i][j] == null)
                        continue;

                    PerkMap[i][j].StartReadyAnimation();
                }
            }
        }

        /// <summary>
        /// Empty slots are skipped, and each remaining tile recomputes its state and fires
        /// OnUpdated.
        /// </summary>
        public void RefreshAllPerks()
        {
            for (var i = 0; i < PerkMap.Count; i++)
            {
                for (var j = 0; j < PerkMap[i].Count; j++)
                {
                    if (PerkMap[i][j] == null)
                        continue;

                    PerkMap[i][j].Update(true);
                }
            }
        }

        public void RefreshPerk(PerkBuffItemVE ve)
        {
            if (ve == null)
                return;

            ve.Update(true);
        }

        public void CreateClassTooltip()
        {
            // The class tooltip body joins the codex note with the localized navigation hint. The
            // instance is kept in contextInfo.
            var thisClass = new ContextInfoData($"",
                SPRITE_BASED.contextHoverWidgetChange,
                text: LocalizationManager.CurrentText(_events.game.localization.Localization.LoreScreen),
                PerkTreeUtility.MESSAGE.JoinIntoSentence(PerkTreeUtility.CODEXNOTE,
                    _events.game.localization.Manager.GetCurrentText(_events.game.localization.Localization
                        .NavigationControllerHint)));

            contextInfo = new ContextInfoInstance(thisClass);
            contextInfo.CreateContextInfoInteraction();
            ClassTooltip.AddTooltip(thisClass, _events.game.ContextInfoRoot.rootVisualElement, contextInfo);
        }

        public EPerkTree PerkTreeAttr { get; set; }

        public ContextInfoInstance contextInfo;

        /// <summary>
        /// Sums PerkLevelMax over the tiles that are not null. For example, three tiles with maxima
        /// of 3, 1 and 1 give 5. UpdateGradient uses this as the denominator.
        /// </summary>
        public int _pointsToLastRow
        {
            get
            {
                var amount = 0;

                for (int row = 0; row < PerkMap.Count; row++)
                {
                    for (int i = 0; i < PerkMap[row].Count; i++)
                    {
                        var buff = PerkMap[row][i];
                        if (buff == null)
                            continue;

                        amount += buff.PerkLevelMax.Value;
                    }
                }

                return amount;
            }
        }

        /// <summary>
        /// These navigation hooks do nothing on move or focus, and the view always accepts focus.
        /// </summary>
        public void CustomMove(Vector2Int dir, NavigatorVE nav, bool enterFromEnd)
        {
        }

        public void OnGainedFocus(NavigatorVE nav)
        {
        }

        public bool IsValidElementToFocus(NavigatorVE nav)
        {
            return true;
        }
    }
}
