/*
 * A UI Toolkit tile for one perk in a perk-tree grid. SetupChildren finds or builds the tile's
 * child elements. Init binds a PerkBuff and chooses its shown level. EventVariable change handlers
 * turn the state and display type into USS classes. CheckState and CheckOwnState work out the
 * state from the loadout and the local player's points, and Validate drops the tile to Unavailable
 * while its required perk or its row threshold is unmet. Upgrade and Degrade change the stored
 * perk level through DataFacility, commit the cost, save, and report to TokenTerminalEvents so
 * that every tree revalidates. Init runs setup itself on first use, so callers only need to call
 * Init.
 */
using System;
using System.Collections.Generic;
using Client.Player.Interactions;
using Gameplay.Perks;
using ResourceAssets;
using FMODUnity;
using Sirenix.OdinInspector;
using UI.Core;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UIElements;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

namespace UI.Token
{
    public class PerkBuffItemVE : StateVE, IToolTipDataProvider<PerkBuff>
    {
        /// <summary>
        /// Keys handed to the EventVariable constructors. CONNECTOR also names the connector UXML
        /// attribute and is the argument name used in ConnectorClasses.
        /// </summary>
        public const string STATE = "perk-state";
        public const string CONNECTOR = "perk-connector";
        public const string SEGMENT = "perk-level-segment";
        public const string TYPE = "perk-type";
        public const string READY = "perk-ready";
        public const string DISABLED = "perk-disabled";

        /// <summary>
        /// Maps each connector direction to the class name it applies. The int stored in Connectors
        /// is cast from these same flag values.
        /// </summary>
        public readonly StyleFlagDictionary<ConnectorStates> ConnectorClasses = new StyleFlagDictionary<ConnectorStates>
        {
            [ConnectorStates.UP] = new StyleFlagState(CONNECTOR: "connector-up"),
            [ConnectorStates.Down] = new StyleFlagState(CONNECTOR: "connector-down"),
            [ConnectorStates.UPDOWN] = new StyleFlagState(CONNECTOR: "connector-both"),
            [ConnectorStates.NONE] = new StyleFlagState(CONNECTOR: "connector-none")
        };

        /// <summary>
        /// References to the tile's parts, filled by SetupChildren. They stay null until setup has
        /// run, so the change handlers that use them rely on setup having run first.
        /// </summary>
        [NonSerialized] public BuffConnectorVE _connector;
        [NonSerialized] public VisualElement _item;
        [NonSerialized] public VisualElement _frame;
        [NonSerialized] public VisualElement _shadow;
        [NonSerialized] public VisualElement _icon;
        [NonSerialized] public VisualElement _fillMask;
        [NonSerialized] public VisualElement _fill;
        [NonSerialized] public VisualElement _iconFilled;
        [NonSerialized] public VisualElement _levelBar;
        [NonSerialized] public VisualElement _glow;
        [NonSerialized] public VisualElement _overlay;
        /// <summary>
        /// Each variable is created in the constructor and again with ??= in SetupChildren. The
        /// handler passed at creation is the one that reacts to its value changes.
        /// </summary>
        [NonSerialized] public EventVariable<PerkState> _state;
        [NonSerialized] public EventVariable<PerkDisplayType> _perkType;
        [NonSerialized] public EventVariable<int> PerkLevelMax;
        [NonSerialized] public EventVariable<int> PerkLevel;
        [NonSerialized] public EventVariable<int> Connectors;
        [NonSerialized] public EventVariable<float> PerkFill;

        /// <summary>
        /// The tile's own inline style.
        /// </summary>
        public IStyle css => style;

        /// <summary>
        /// Links are stored in pairs by PerkTreeVE.ConnectPerks: when B is added to
        /// A.ConnectedPerks, A is also added to B.RequiredPerks.
        /// </summary>
        public List<PerkBuffItemVE> RequiredPerks = new List<PerkBuffItemVE>();
        public List<PerkBuffItemVE> ConnectedPerks = new List<PerkBuffItemVE>();
        [NonSerialized] public TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> TooltipManipulator;
        public PerkBuff PerkData;
        /// <summary>
        /// Invoked at the end of Update. Tiles built by PerkTreeVE.SetupPerkMap have
        /// SpendPerks.Revalidate attached here.
        /// </summary>
        public Action OnUpdated;

        [NonSerialized] public TokenTerminalEvents _events;

        [NonSerialized] public bool _rowLocked;

        /// <summary>
        /// Reads and writes go through the EventVariable, so assigning Type runs OnPerkTypeChanged.
        /// </summary>
        public PerkDisplayType Type
        {
            get => _perkType.Value;
            set => _perkType.SetValue(value);
        }

        /// <summary>
        /// Assigning State runs OnPerkStateChanged, which swaps the state class and may start the
        /// ready animation.
        /// </summary>
        public PerkState State
        {
            get => _state.Value;
            set => _state.SetValue(value);
        }

        public PerkBuff TooltipData
        {
            get => PerkData;
            set => PerkData = value;
        }

        public bool AllowClicking;

        /// <summary>
        /// Locking also sets AllowClicking. As a result Validate returns early for a locked tile,
        /// and CheckOwnState ends by forcing Maxed. Unlocking clears AllowClicking, so the next
        /// Validate checks the requirements again.
        /// </summary>
        public bool RowLocked
        {
            get => _rowLocked;
            set
            {
                AllowClicking = value;
                _rowLocked = value;
            }
        }

        /// <summary>
        /// Grid coordinates set by PerkTreeVE.SetPerkData. StartReadyAnimation passes Row to
        /// ShowRow.
        /// </summary>
        public int Row;
        public int Column;

        /// <summary>
        /// Each value variable gets a lambda that reads the matching UXML attribute property filled
        /// by UxmlTraits.Init. Connectors has no change handler.
        /// </summary>
        public PerkBuffItemVE()
        {
            _state = new EventVariable<PerkState>(this, STATE, OnPerkStateChanged);
            _perkType = new EventVariable<PerkDisplayType>(this, TYPE, OnPerkTypeChanged);
            PerkLevel = new EventVariable<int>(this, "perk-level", OnPerkLevelChanged, () => PerkLevelAttr);
            PerkLevelMax = new EventVariable<int>(this, "perk-max", OnPerkLevelMaxChanged,
                () => PerkLevelMaxAttr);
            Connectors = new EventVariable<int>(this, CONNECTOR);
            PerkFill = new EventVariable<float>(this, "perk-level-fill", OnFillChanged, () => PerkFillAttr);
        }

        /// <summary>
        /// Each part is looked up by name first and created only when it is missing, so children
        /// from UXML are kept. Created parts get the same names, so a later run finds them instead
        /// of adding copies. The layout is frame &gt; front &gt; fill-mask &gt; fill, with icon,
        /// icon-filled, level-bar, glow and overlay under front, and shadow under frame. It expects
        /// a descendant named frame.
        /// </summary>
        public void SetupChildren()
        {
            var baseFrame = this.Q(name: "frame");

            _frame = baseFrame.Q(name: "front");
            if (_frame == null)
                _frame = MakeVisualElementChild(baseFrame, new VisualElement()
                {
                    name = "front"
                });

            _shadow = baseFrame.Q(name: "shadow");
            if (_shadow == null)
                _shadow = MakeVisualElementChild(baseFrame, new VisualElement()
                {
                    name = "shadow"
                });


            _fillMask = _frame.Q(name: "fill-mask");
            if (_fillMask == null)
                _fillMask = MakeVisualElementChild(_frame, new VisualElement()
                {
                    name = "fill-mask"
                });

            _fill = _fillMask.Q(name: "fill");
            if (_fill == null)
                _fill = MakeVisualElementChild(_fillMask, new VisualElement()
                {
                    name = "fill"
                });

            _icon = _frame.Q(name: "icon");
            if (_icon == null)
                _icon = MakeVisualElementChild(_frame, new VisualElement()
                {
                    name = "icon"
                });


            // The filled icon starts fully transparent.
            _iconFilled = _frame.Q(name: "icon-filled");
            if (_iconFilled == null)
                _iconFilled = MakeVisualElementChild(_frame, new VisualElement()
                {
                    name = "icon-filled",
                    style = { opacity = 0 }
                });

            _levelBar = _frame.Q(name: "level-bar");
            if (_levelBar == null)
            {
                _levelBar = MakeVisualElementChild(_frame, new VisualElement()
                {
                    name = "level-bar",
                });

                _levelBar.style.flexDirection = FlexDirection.Row;

                // A freshly built bar always gets three segments, whatever the perk's max level.
                // OnPerkLevelMaxChanged hides the bar through classes instead of changing the
                // segment count.
                for (int i = 0; i < 3; i++)
                {
                    MakeVisualElementChild(_levelBar, new VisualElement()
                    {
                        name = $"level-{i + 1}",
                        classList = { SEGMENT }
                    });
                }
            }

            _glow = _frame.Q(name: "glow");
            if (_glow == null)
            {
                _glow = MakeVisualElementChild(_frame, new VisualElement()
                {
                    name = "glow",
                    classList = { "ready-glow", "glow-default" }
                });
            }

            // The overlay starts hidden. OnPerkStateChanged shows it for Unavailable.
            _overlay = _frame.Q(name: "overlay");
            if (_overlay == null)
            {
                _overlay = MakeVisualElementChild(_frame, new VisualElement()
                {
                    name = "overlay",
                    classList = { "unavailable-overlay" },
                    style = { opacity = 0, display = DisplayStyle.None }
                });
            }

            // The ??= assignments keep the instances made by the constructor and only recreate a
            // variable that has been set to null.
            _perkType ??= new EventVariable<PerkDisplayType>(this, TYPE, OnPerkTypeChanged);
            _state ??= new EventVariable<PerkState>(this, TYPE, OnPerkStateChanged);
            PerkLevel ??= new EventVariable<int>(this, "perk-level", OnPerkLevelChanged, () => PerkLevelAttr);
            PerkLevelMax ??= new EventVariable<int>(this, "perk-max", OnPerkLevelMaxChanged,
                () => PerkLevelMaxAttr);
            Connectors ??= new EventVariable<int>(this, CONNECTOR);
            PerkFill ??= new EventVariable<float>(this, "perk-level-fill", OnFillChanged, () => PerkFillAttr);

            // Once this is set, Init no longer calls Setup.
            _hasRunSetup = true;
        }

        public bool _hasRunSetup;

        /// <summary>
        /// Setup drops the attach callback, builds the children, and then reruns Init with the
        /// stored data and events. It registers the click handler last. When Init triggers this
        /// through Setup(null), the nested Init runs the whole body with the same arguments before
        /// the outer Init carries on. The first Init call therefore runs its body twice.
        /// </summary>
        public void Setup(AttachToPanelEvent evt)
        {
            UnRegister<AttachToPanelEvent>();

            SetupChildren();
            Init(PerkData, _events);


            RegisterCallback<MouseDownEvent>(OnClick);
        }

        /// <summary>
        /// Init hides the tile when data is null. Otherwise it shows the tile, sets the type and
        /// max level, and picks a level. Signature perks and codex mode get 1. An extern-perk
        /// loadout gives 2 to the matching perk and 1 to the others. A cornerstone loadout does the
        /// same. Any other case uses the loadout level plus one, so a stored level of 0 shows as 1.
        /// </summary>
        public void Init(PerkBuff data, TokenTerminalEvents events)
        {
            PerkData = data;
            _events = events;

            if (!_hasRunSetup)
                Setup(null);

            // Each Init on a non-HUD tile builds a new tooltip manipulator in the context-info
            // root. This happens before the null-data check and reads _events.game.
            if (!_isHudAbility)
            {
                TooltipManipulator = new TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>(this,
                                         frames: 0, disableOnPopupFocus: false)
                                     {
                                         TooltipContainer = _events.game.ContextInfoRoot.rootVisualElement
                                     };
            }

            if (data == null)
            {
                css.display = DisplayStyle.None;
                // An empty slot is hidden and publishes a perk-tree info event.
                EventBus<InteractionsInfoEvent>.Publish(new InteractionsInfoEvent("perk-tree"));
                return;
            }

            css.display = DisplayStyle.Flex;

            // Setting Type first runs OnPerkTypeChanged. That handler hides Signature tiles again,
            // even though display was set to Flex just before.
            Type = data.DisplayType;

            PerkLevelMax.SetValue(data.MaxLevel);


            // These cases return before any loadout lookup and clear all connectors.
            if (data.DisplayType == PerkDisplayType.Signature || events.SpendPerks.InCodexMode)
            {
                PerkLevel.SetValue(1);
                Connectors.SetValue((int)ConnectorStates.NONE);
                return;
            }

            // The extern-perk check comes first, so a loadout that has it never reaches the
            // cornerstone branch.
            var isExternPerk = Loadouts.GetLoadout().hasExternPerk;
            var externperk = DataFacility.controller.data.playerData.perks.level2.perk;

            if (isExternPerk)
            {
                if (externperk == data.PerkID)
                    PerkLevel.SetValue(2);
                else
                    PerkLevel.SetValue(1);
                return;
            }

            var isCornerStone = Loadouts.GetLoadout().hasCornerStone;
            var cornerstone = DataFacility.controller.data.playerData.perks.level3.perk;

            if (isCornerStone)
            {
                if (cornerstone == data.PerkID)
                    PerkLevel.SetValue(2);
                else
                    PerkLevel.SetValue(1);

                return;
            }

            // For example, a loadout level of 2 sets PerkLevel to 3.
            PerkLevel.SetValue(Loadouts.GetLoadout().GetPerkLevel(data.PerkID) + 1);
        }

        /// <summary>
        /// MakeConnections ORs connector flags together from the matching refs and stores the
        /// result as an int. The first case matches refs to this perk. The second case matches refs
        /// to the perk this one requires, and it is only evaluated when the first guard fails. When
        /// this perk is its own required perk, the first case wins.
        /// </summary>
        public void MakeConnections(List<PerkBuffRef> requiredFor)
        {
            var sides = ConnectorStates.NONE;

            for (int i = 0; i < requiredFor.Count; i++)
            {
                switch (requiredFor[i].All.PerkID)
                {
                    case var perkID when perkID == PerkData.PerkID:
                        sides |= (ConnectorStates)(requiredFor[i] + 1);
                        break;

                    case var perkID when perkID == PerkData.PerkRequired.PerkID:
                        sides |= (ConnectorStates)((requiredFor[i] * -1) + 1);
                        break;
                }
            }

            Connectors.SetValue((int)sides);
        }

        /// <summary>
        /// Tiles with no data are skipped. Otherwise the state is recomputed and OnUpdated fires,
        /// which can start a tree revalidation.
        /// </summary>
        public void Update(bool silentUpdate = false)
        {
            if (PerkData == null)
                return;

            CheckState();

            OnUpdated?.Invoke();
        }

        /// <summary>
        /// Only multi-level perks show the level bar. A max of 3 removes both off classes, while a
        /// max of 1 or 0 adds them.
        /// </summary>
        public void OnPerkLevelMaxChanged(int maxLevel)
        {
            if (maxLevel > 1)
            {
                _levelBar.RemoveFromClassList("level-bar-off");
                _frame.RemoveFromClassList("level-frame-off");
                return;
            }

            _levelBar.AddToClassList("level-bar-off");
            _frame.AddToClassList("level-frame-off");
        }

        public void OnPerkLevelChanged(int currentLevel)
        {
        }

        /// <summary>
        /// These properties are filled from UXML by UxmlTraits.Init and read by the EventVariable
        /// lambdas in the constructor.
        /// </summary>
        public int PerkLevelMaxAttr { get; set; }
        public int PerkLevelAttr { get; set; }
        public PerkDisplayType PerkTypeAttr { get; set; }
        public ConnectorStates ConnectorsAttr { get; set; }
        public bool HUDAbilityAttr { get; set; }

        /// <summary>
        /// Signature perks are always Bought. Otherwise a maxed perk is set to Maxed first. The var
        /// pattern matches any required ID, so CheckOwnState runs only when the required ID equals
        /// this perk's own ID, and it may then overwrite Maxed. In every other case the state stays
        /// as it was.
        /// </summary>
        public void CheckState()
        {
            if (PerkData.DisplayType == PerkDisplayType.Signature)
            {
                State = PerkState.Bought;
                return;
            }

            var loadouts = Loadouts.GetLoadout();
            if (loadouts.IsPerkMaxed(PerkData.PerkID))
                State = PerkState.Maxed;

            switch (PerkData.PerkRequired.PerkID)
            {
                //This perk IS the required one, check only our status.
                case var perkID:
                    if (PerkData.PerkID == perkID)
                    {
                        CheckOwnState();
                        return;
                    }

                    break;
            }
        }

        public void CheckOwnState()
        {
            // The persistent data is taken from the first net player marked as local.
            CollectiveData copy = null;

            foreach (var player in GameClient.main.netPlayers)
                if (player.localplayer)
                {
                    copy = player.persistentData;
                    break;
                }

            // A tile becomes available once the player's points for its type reach LowestValue.
            // For example, 5 Aeon points against a LowestValue of 3 gives Available, and 2 gives
            // Unavailable. Any other display type keeps its state.
            switch (PerkData.DisplayType)
            {
                case PerkDisplayType.Aeon:
                    if (copy.AeonPoints >= PerkData.LowestValue)
                        State = PerkState.Available;
                    else
                        State = PerkState.Unavailable;

                    break;

                case PerkDisplayType.Kinetic:
                    if (copy.KineticPoints >= PerkData.LowestValue)
                        State = PerkState.Available;
                    else
                        State = PerkState.Unavailable;


                    break;
            }

            // This runs last, so a locked row shows as Maxed whatever the point check decided.
            if (RowLocked)
                State = PerkState.Maxed;
        }

        /// <summary>
        /// Validate leaves tiles that already allow clicking untouched. Otherwise the tile is reset
        /// when its required perk's stored buff is not available to CP; the `is not` pattern also
        /// matches a null result from GetPerk. It is also reset when the points spent in the
        /// current tree fall below the row's unlock count. Passing both checks sets AllowClicking,
        /// so later calls skip the tile.
        /// </summary>
        public void Validate()
        {
            if (AllowClicking)
                return;

            if (PerkData.PerkRequired != null &&
                DataFacility.controller.data.playerData.perkBuffs.GetPerk(PerkData.PerkRequired.PerkID) is not
                    { IsAvailableToCP: true })
            {
                ResetPerk();
                return;
            }

            if (_events.SpendPerks.CurrentTree.PointsSpent < PerkData.PerksNecessaryForRowUnlock)
                ResetPerk();
            else
                AllowClicking = true;
        }

        /// <summary>
        /// Only the state changes, so the look is updated through OnPerkStateChanged.
        /// </summary>
        public void ResetPerk()
        {
            State = PerkState.Unavailable;
        }

        /// <summary>
        /// Clears the old state classes and applies the lowercase state name as a class, for example
        /// Available becomes "available". The tooltip is rebuilt so that it reflects the new state.
        /// </summary>
        public void OnPerkStateChanged(PerkState state)
        {
            TooltipManipulator?.ForceRemake();

            // The previous state class is removed before the new one is added, so only one state
            // class stays on the tile.
            _state.RemoveFromClassList();

            switch (state)
            {
                case PerkState.Unavailable:
                    _state.AddToClassList(state.ToString().ToLower());

                    css.display = DisplayStyle.Flex;

                    // Only the Unavailable branch shows the overlay.
                    _overlay.css.display = DisplayStyle.Flex;
                    return;

                case PerkState.Available:
                    _state.AddToClassList(state.ToString().ToLower());
                    css.display = DisplayStyle.Flex;

                    // Becoming Available starts the ready animation, which also offers the
                    // hold-to-spend interaction.
                    StartReadyAnimation();
                    return;

                case PerkState.Bought:
                    _state.AddToClassList(state.ToString().ToLower());

                    css.display = DisplayStyle.Flex;
                    return;

                case PerkState.Maxed:
                    _state.AddToClassList(state.ToString().ToLower());

                    // The perk tree UI is notified whenever a tile reaches Maxed.
                    UIPerkTree.main.BuffMaxed(this);

                    css.display = DisplayStyle.Flex;
                    return;
            }
        }

        /// <summary>
        /// Aeon and Kinetic tiles get their type class, move the level bar under the filled icon,
        /// and mask that icon with the plain one. Signature and all other types hide the tile.
        /// </summary>
        public void OnPerkTypeChanged(PerkDisplayType t)
        {
            _perkType.RemoveFromClassList();

            switch (t)
            {
                case PerkDisplayType.Aeon:
                    _perkType.AddToClassList(t.ToString().ToLower());


                    _levelBar._().SetParent(_iconFilled);
                    _iconFilled.RegisterMask(_icon);

                    css.display = DisplayStyle.Flex;
                    return;

                case PerkDisplayType.Kinetic:
                    _perkType.AddToClassList(t.ToString().ToLower());

                    _levelBar._().SetParent(_iconFilled);
                    _iconFilled.RegisterMask(_icon);

                    css.display = DisplayStyle.Flex;
                    return;

                case PerkDisplayType.Signature:

                    css.display = DisplayStyle.None;
                    return;

                default:
                    css.display = DisplayStyle.None;
                    break;
            }
        }

        public void OnFillChanged(float fillValue)
        {
        }


        /// <summary>
        /// A bought or maxed tile first navigates to the cached previous buff of the same display
        /// type, when there is one. In codex mode nothing else happens. Otherwise the click goes on
        /// to OnPerkClicked.
        /// </summary>
        public void OnClick(MouseDownEvent evt)
        {
            if (State == PerkState.Bought || State == PerkState.Maxed)
            {
                var prevBuff = _events.SpendPerks.PreviousBuffCache[PerkData.DisplayType];
                if (prevBuff != null)
                    _events.VirtualNavigation(_events.VirtualNavigatorForGameplay, prevBuff);
            }

            if (_events.SpendPerks.InCodexMode)
                return;

            _events.OnPerkClicked(this);
        }

        /// <summary>
        /// Maxed perks are left alone. Otherwise the level goes up, the buff is read again because
        /// the cost index depends on the new RemainingBuy value, the cost
        /// CostOverLevel[RemainingBuy - 1] is committed, and the lore event for the type is
        /// unlocked when the buff is available to CP. The player is then saved to slot 2 and the
        /// tile and every tree are refreshed. The ready animation restarts only while
        /// CheckAnimationEnd reports it should keep going.
        /// </summary>
        public void Upgrade()
        {
            var buff = DataFacility.controller.data.playerData.perkBuffs.GetPerk(PerkData.PerkID);

            if (buff.IsMaxLevel)
                return;

            DataFacility.controller.data.playerData.perkBuffs.AddBoostedBuff(PerkData.PerkID);
            buff = DataFacility.controller.data.playerData.perkBuffs.GetPerk(PerkData.PerkID);

            // For example, a RemainingBuy of 2 after the upgrade commits CostOverLevel[1].
            _events.SpendPerks.CommitCost(PerkData.CostOverLevel[buff.RemainingBuy - 1]);


            switch (PerkData.DisplayType)
            {
                case PerkDisplayType.Aeon when buff.IsAvailableToCP:
                    GameClient.main.interaction.UnLockMappedEvent(LoreCodex.LoreEvent.e_A_Perk_Chimera);
                    break;

                case PerkDisplayType.Kinetic when buff.IsAvailableToCP:
                    GameClient.main.interaction.UnLockMappedEvent(LoreCodex.LoreEvent.e_K_Perk_Slam);
                    break;
            }

            //save the player
            GameManager.main.save.SaveFile(2,
                GameManager.main.saveProfiles[GameManager.main.immediateSaveSlot]._ve.infoData);


            var newdata = DataFacility.controller.data.playerData.perkBuffs.GetPerk(PerkData.PerkID);
            _events.ModifyBuff(this, newdata);

            // Update runs before BuffUpgraded, so this tile's state is current when the trees
            // reset and revalidate.
            Update();
            _events.BuffUpgraded(this);

            if (CheckAnimationEnd())
                return;

            StartReadyAnimation();
        }

        /// <summary>
        /// Degrade has no level check. The buff is read before the level is lowered, so the cost
        /// index uses the old RemainingBuy without subtracting one. Lore events are relocked with
        /// false once the perk is no longer at max level. State is set to Bought after all
        /// refreshes, so it overrides whatever they set.
        /// </summary>
        public void Degrade()
        {
            var buff = DataFacility.controller.data.playerData.perkBuffs.GetPerk(PerkData.PerkID);

            DataFacility.controller.data.playerData.perkBuffs.DegradeBoostedPerk(PerkData.PerkID);

            if (PerkData.DisplayType == PerkDisplayType.Aeon &&
                DataFacility.controller.data.playerData.perkBuffs.GetPerk(PerkData.PerkID).IsMaxLevel == false)
            {
                GameClient.main.interaction.UnLockMappedEvent(LoreCodex.LoreEvent.e_A_Perk_Chimera, false);
            }

            if (PerkData.DisplayType == PerkDisplayType.Kinetic &&
                DataFacility.controller.data.playerData.perkBuffs.GetPerk(PerkData.PerkID).IsMaxLevel == false)
            {
                GameClient.main.interaction.UnLockMappedEvent(LoreCodex.LoreEvent.e_K_Perk_Slam, false);
            }


            _events.SpendPerks.CommitCost(PerkData.CostOverLevel[buff.RemainingBuy]);

            //save the player
            GameManager.main.save.SaveFile(2,
                GameManager.main.saveProfiles[GameManager.main.immediateSaveSlot]._ve.infoData);


            var newdata = DataFacility.controller.data.playerData.perkBuffs.GetPerk(PerkData.PerkID);
            _events.ModifyBuff(this, newdata);

            Update();
            _events.BuffDegraded(this);
            State = PerkState.Bought;
        }

        [NonSerialized] public bool _runAnimation;

        /// <summary>
        /// Shows the glow and the level bar, then publishes a hold interaction that calls Upgrade
        /// once the hold reports completion. The hold lasts 1.5 times the standard interaction
        /// time.
        /// </summary>
        public void StartReadyAnimation()
        {
            _glow.css.display = DisplayStyle.Flex;
            _levelBar.css.display = DisplayStyle.Flex;

            EventBus<InteractionsAddEvent>.Publish(new InteractionsAddEvent(new Interaction[]
            {
                new HoldInteraction("Spend point/s", () => { },
                    (f) =>
                    {
                        if (f == Constants.INTERACTION_COMPLETE)
                            Upgrade();
                    }, Constants.INTERACTION_TIME * 1.5f, true, false, ESP.Hold_A, Constants.NO_INTERACTION)
            }));

            // The flag flips on every call, so ShowRow runs on the first, third and later odd
            // calls.
            _runAnimation = !_runAnimation;
            if (_runAnimation)
                CartridgeClient.state.ShowRow(Row);
        }

        public void EndGlowAnimation()
        {
            _glow.css.display = DisplayStyle.None;
        }

        public bool _fillColored;


        /// <summary>
        /// Interactions are removed on every call. The method returns false, meaning keep
        /// animating, while the perk is ready and either the fill is coloured or the perk has a
        /// single level. Otherwise it clears _fillColored, reapplies the maxed class when Maxed,
        /// removes the available class, and returns true.
        /// </summary>
        public bool CheckAnimationEnd()
        {
            EventBus<InteractionsRemoveEvent>.Publish(new InteractionsRemoveEvent());
            if ((_fillColored || PerkData.MaxLevel == 1) && IsPerkReady())
                return false;

            _fillColored = false;

            if (State == PerkState.Maxed)
                _state.AddToClassList(PerkState.Maxed.ToString().ToLower());

            _state.RemoveFromClassList(nameof(PerkState.Available).ToLower());

            return true;
        }

        [NonSerialized] public bool _animationState;


        /// <summary>
        /// Each call tweens the glow the other way over 0.15 seconds, from 0 to 1 or from 1 to 0.
        /// Each finished tween schedules the next call after 0.5 seconds, unless CheckAnimationEnd
        /// reports the end.
        /// </summary>
        public void GlowAnimation()
        {
            _animationState = !_animationState;
            const float glowTimeout = .15f;

            if (_animationState)
            {
                _glowTween.Tween(_glow.style, 0, 1, glowTimeout, animationCurve: _glowCurve, onComplete: () =>
                {
                    if (!CheckAnimationEnd())
                        _glowTween.AddDelayedAction(.5f, () => { GlowAnimation(); });
                });
                return;
            }

            _glowTween.Tween(_glow.style, 1, 0, glowTimeout, animationCurve: _glowCurve, onComplete: () =>
            {
                if (!CheckAnimationEnd())
                    _glowTween.AddDelayedAction(.5f, () => { GlowAnimation(); });
            });
        }

        public bool _isHudAbility;

        /// <summary>
        /// Copies the UXML attributes into the Attr properties. The element is cast with `as`, so
        /// these traits expect a PerkBuffItemVE.
        /// </summary>
        public new class UxmlTraits : VisualElement.UxmlTraits
        {
            public UxmlIntAttributeDescription PerkLevelMaxAttr = new UxmlIntAttributeDescription
                { name = "perk-level-max", defaultValue = 3 };

            public UxmlIntAttributeDescription PerkLevelAttr = new UxmlIntAttributeDescription
                { name = "perk-level", defaultValue = 0 };

            public UxmlEnumAttributeDescription<PerkDisplayType> PerkTypeAttr =
                new UxmlEnumAttributeDescription<PerkDisplayType>
                    { name = "perk-type", defaultValue = PerkDisplayType.Shared };

            public UxmlEnumAttributeDescription<ConnectorStates> ConnectorsAttr =
                new UxmlEnumAttributeDescription<ConnectorStates>
                    { name = CONNECTOR, defaultValue = ConnectorStates.Down };

            public UxmlBoolAttributeDescription HUDAbilityAttr = new UxmlBoolAttributeDescription
                { name = "is-hud-buff", defaultValue = false };

            public UxmlFloatAttributeDescription PerkFill =
                new UxmlFloatAttributeDescription { name = "perk-level-fill", defaultValue = 0f };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);
                var buff = ve as PerkBuffItemVE;

                buff.PerkLevelMaxAttr = PerkLevelMaxAttr.GetValueFromBag(bag, cc);
                buff.PerkLevelAttr = PerkLevelAttr.GetValueFromBag(bag, cc);
                buff.PerkTypeAttr = PerkTypeAttr.GetValueFromBag(bag, cc);
                buff.ConnectorsAttr = ConnectorsAttr.GetValueFromBag(bag, cc);

                buff.HUDAbilityAttr = HUDAbilityAttr.GetValueFromBag(bag, cc);
            }
        }

        /// <summary>
        /// The lowercase name of each value is the USS class that OnPerkStateChanged applies.
        /// </summary>
        public enum PerkState : byte
        {
            Available,
            Bought,
            Maxed, Unavailable
        }
    }
}
