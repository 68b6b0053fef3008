/*
 * Builds and keeps the mutator list of the galaxy map, a plain object whose _root the controller
 * sets before Init. FillMutatorsList adds one toggle entry for each mutator the local player has,
 * each mutator of the active quest not yet obtained and each unowned mutator. It gives each entry
 * a state (locked, claimable, forced, not in whitelist or normal) plus an unseen mark. Seen
 * mutators are kept in application memory under "SeenMutatorUnlocks" as GUIDs joined by ":", and
 * hovering an entry appends to that list and recounts the unseen badge. Ticking a toggle selects
 * it in the selected list and forwards it to HubMutatorManager, while a label shows the selected
 * count against the maximum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SYSALIN.Network;
using Gameplay.Hub;
using Gameplay.Quests;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UI.Core;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UIElements;
using Random = System.Random;

public partial class MutatorsSelectionMenu : IInRoomCallbacks
{
    /// <summary>
    /// USS class and element names shared by MakeMutatorEntry, SetMutatorState and the unseen
    /// marking; MUTATOR_STATE and MUTATOR_OVERLAYS name elements, and the toggle callback tests for
    /// MUTATOR_OVERLAYS.
    /// </summary>
    public const string METEM_TOGGLE = "metem-toggle";
    public const string MUTATOR_ENTRY_STYLE = "mutator-entry";
    public const string MUTATOR_TOGGLE_STYLE = "mutator-toggle";
    public const string MUTATOR_ICON_STYLE = "mutator-icon";
    public const string MUTATOR_OVERLAYS = "mutator-overlays";
    public const string MUTATOR_STATE = "mutator-state";
    public const string MUTATOR_LOCKED_ICON_STYLE = "mutator-locked-icon";
    public const string MUTATOR_UNSEEN_MARKER = "mutator-unseen-marker";
    public const string MUTATOR_UNSEEN_STYLE = "mutator-unseen";

    public VisualElement _root;
    
    public SelectableVE _mutatorsMenuToggle;

    public MutatorsElementListVE _selectedMutatorsList;

    public ScrollView _mutatorsView;

    public Label _mutatorsSelectedLabel;
    public Label _unseenCounter;
    
    public Dictionary<GUIDUnion, List<Photon.Realtime.Player>> _sharedMutators = new();

    /// <summary>
    /// Filled only when MakeMutatorEntry is called with mainTooltip true; UpdateMutatorStates and
    /// CheckForUnseenMutators walk over it.
    /// </summary>
    public Dictionary<GUIDUnion, Toggle> _mutatorToggles = new();
    /// <summary>
    /// Filled by every MakeMutatorEntry call and keyed by GUID, so a later entry for the same
    /// mutator replaces the stored tooltip.
    /// </summary>
    public Dictionary<GUIDUnion, TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>> _mainMutatorTooltips = new();

    /// <summary>
    /// Set from the active quest by FillMutatorsList; the lock, forced and whitelist checks read
    /// it, so they need that call first.
    /// </summary>
    public QuestAsset _shownQuest;
    
    public int _selectedMutatorsCount => _selectedMutatorsList._selectableCount;
    /// <summary>
    /// The cap is the larger of the active quest's MinQuestLevel and MaxMutatorsCount. A player
    /// below the cap gets their level; otherwise they get the cap. Example: MinQuestLevel 2 and
    /// MaxMutatorsCount 5 give a cap of 5, so level 3 yields 3 and level 7 yields 5.
    /// </summary>
    public int _maxMutatorsCount => MainSingleton.Instance.PlayerLevel.level.CompareTo(Mathf.Max(MainSingleton.Instance.QuestManager.ActiveQuestAsset.MinQuestLevel, MainSingleton.Instance.QuestManager.ActiveQuestAsset.MaxMutatorsCount)) switch
    {
        -1 => MainSingleton.Instance.PlayerLevel.level,
        _ =>  Mathf.Max(MainSingleton.Instance.QuestManager.ActiveQuestAsset.MinQuestLevel, MainSingleton.Instance.QuestManager.ActiveQuestAsset.MaxMutatorsCount)
    };

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Init()
    {
        // The menu's parts by name in its root (the galaxy map's "MutatorsMenu").
        _mutatorsMenuToggle = _root.Q<SelectableVE>("MutatorsMenuToggle");
        _selectedMutatorsList = _root.Q<MutatorsElementListVE>();
        _mutatorsView = _root.Q<ScrollView>("MutatorsView");
        _mutatorsSelectedLabel = _root.Q<Label>("MutatorsSelectedLabel");
        _unseenCounter = _root.Q<Label>("UnseenCounter");

        // Subscriptions come after the lookups, so handlers that update the label find it.
        AddSubscriptions();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddSubscriptions()
    {
        // Photon callbacks are registered even when there is no hub mutator manager.
        PhotonUtility.Register(this);

        // Hub mutator events are hooked only if the manager exists at this moment.
        if (HubMutatorManager.Instance == null)
            return;

        HubMutatorManager.Instance.OnMutatorAdded += OnMutatorAdded;
        HubMutatorManager.Instance.OnMutatorRemoved += OnMutatorRemoved;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void RemoveSubscriptions()
    {
        PhotonUtility.DeRegister(this);

        if (HubMutatorManager.Instance == null)
            return;

        HubMutatorManager.Instance.OnMutatorAdded -= OnMutatorAdded;
        HubMutatorManager.Instance.OnMutatorRemoved -= OnMutatorRemoved;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnGalaxyMapClosed()
    {
        // Survivor quests are left out of the save below.
        UpdateSelectedMutatorsCount();
        
        if (_shownQuest is not SurvivorQuestAsset)
            NetworkMainSingleton.Instance.SaveMutatorsAndVotesInQuestAsset();
        
        // The menu toggle is closed if it was open, and the unseen badge is hidden and reset.
        if (_mutatorsMenuToggle.state == StateVE.ActiveState)
            _mutatorsMenuToggle.RemoveState();
        
        _unseenCounter.style.display = DisplayStyle.None;
        
        _unseenCounter.parent.RemoveState("unseen");
        _unseenCounter.parent.style.unityBackgroundImageTintColor = Color.white;
        
        // Selected entries lose their unseen mark.
        foreach (var (guid, element) in _selectedMutatorsList._selectable)
        {
            var mutatorEntry = element.parent.Q<Toggle>();
            
            mutatorEntry.parent.RemoveFromClassList(MUTATOR_UNSEEN_STYLE);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void FillMutatorsList()
    {
        // Unseen markers from a previous fill are cleared before the entries are built again.
        _unseenCounter.style.display = DisplayStyle.None;
        _unseenCounter.parent.style.unityBackgroundImageTintColor = Color.white;

        foreach (var (guid, svve) in _selectedMutatorsList._selectable)
        {
            var mutatorEntry = svve.parent.Q<Toggle>();
            
            mutatorEntry.parent.RemoveFromClassList(MUTATOR_UNSEEN_STYLE);
        }
        
        // All checks below use this quest, the one active at fill time.
        _shownQuest = MainSingleton.Instance.QuestManager.ActiveQuestAsset;

        UpdateSelectedMutatorsCount();

        // Example: ":g1:g2" splits into "", "g1" and "g2". The hover handler writes a leading ":",
        // so the first item is empty and matches no GUID.
        var seen = ApplicationMemory.GetOrMigrateKeyAndValue("SeenMutatorUnlocks", string.Empty);

        var seenArray = string.IsNullOrEmpty(seen) ? Array.Empty<string>() : seen.Split(":");

        foreach (var availableMutator in MainSingleton.Instance.PlayerManager.LocalPlayer.Mutators.AvailableMutators)
        {
            // An invalid GUID is only logged; its entry is still built.
            if (availableMutator.AssetRef.GUID.IsInvalid)
                Debug.LogError("Bad mutator guid");

            var unionString = availableMutator.AssetRef.GUID.ToString();

            bool unseen = !seenArray.Contains(unionString);

            var entry = MakeMutatorEntry(_mutatorsView, unionString, availableMutator.AssetRef, false);

            var toggle = entry.Q<Toggle>();
            
            if (unseen)
                toggle.parent.AddToClassList(MUTATOR_UNSEEN_STYLE);
            
            // Locked means the quest's MutatorHolder does not list this GUID.
            var locked = Array.IndexOf(_shownQuest.MutatorHolder.Guids.ToArray(),
                availableMutator.AssetRef.GUID) == -1;
            
            // && binds tighter than ||, so the mutator leaves the selection when it is both ticked
            // and locked, or whenever it is unseen.
            if (toggle.value && locked || unseen)
                _selectedMutatorsList.UnselectElement(availableMutator.AssetRef.GUID);
            
            SetMutatorState(toggle, locked, availableMutator.AccessLevel == EAccessLevel.Claimable, IsForcedByQuest(unionString), IsAvailableInQuest(unionString));
            
            // This tooltip goes on the toggle itself, while MakeMutatorEntry also puts one on the
            // entry container.
            entry.AttachTooltip(new MutatorTooltipVE()).hoverData = new ContextHoverData(availableMutator.AssetRef.GetContextInfo(), EContextInteractionType.Hover);
        }

        var questMutators = _shownQuest.Mutators.ToArray();

        foreach (var mutatorRef in questMutators)
        {
            var unionString = mutatorRef.GUID.ToString();

            bool unseen = !seenArray.Contains(unionString);
            
            var obtained =
                MainSingleton.Instance.PlayerManager.LocalPlayer.Mutators.AvailableMutators.Select(x => x.AssetRef.GUID)
                    .Contains(mutatorRef.GUID);

            // Quest mutators the player already has were added by the first loop, so they are
            // skipped here and appear only once.
            if (obtained)
                continue;
            
            var entry = MakeMutatorEntry(_mutatorsView, unionString, mutatorRef, false);
            
            var toggle = entry.Q<Toggle>();
            
            if (unseen)
                toggle.parent.AddToClassList(MUTATOR_UNSEEN_STYLE);
            
            var locked = Array.IndexOf(_shownQuest.MutatorHolder.Guids.ToArray(),
                mutatorRef.GUID) == -1;
            
            if (toggle.value && locked || unseen)
                _selectedMutatorsList.UnselectElement(mutatorRef.GUID);

            // Quest mutators that are not obtained are passed as not claimable.
            SetMutatorState(toggle, locked, false, IsForcedByQuest(unionString), IsAvailableInQuest(unionString));

            entry.AttachTooltip(new MutatorTooltipVE()).hoverData = new ContextHoverData(mutatorRef.GetContextInfo(), EContextInteractionType.Hover);
        }

        var unownedMutators = MainSingleton.Instance.PlayerManager.LocalPlayer.Mutators.UnownedMutators;

        foreach (var info in unownedMutators)
        {
            var unionString = info.AssetRef.GUID.ToString();
            
            bool unseen = !seenArray.Contains(unionString);
            
            var entry = MakeMutatorEntry(_mutatorsView, unionString, info.AssetRef, false);

            if (unseen)
                entry.Q<Toggle>().parent.AddToClassList(MUTATOR_UNSEEN_STYLE);

            // With available and claimable both false, SetMutatorState puts each unowned entry
            // into "notinwhitelist".
            SetMutatorState(entry, false, false, false, false);
        }
        
        // The selected list is redrawn from its own values and the label recounted after all
        // entries exist.
        _selectedMutatorsList.Init(_selectedMutatorsList._selectable.Values);
            
        UpdateSelectedMutatorsCount();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateMutatorStates()
    {
        // Re-evaluates each tracked toggle against the shown quest; a default item with a null
        // AssetRef stands for not found among the player's mutators.
        foreach (var (guid, toggle) in _mutatorToggles)
        {
            var locked = Array.IndexOf(_shownQuest.MutatorHolder.Guids.ToArray(),
                guid) == -1;

            var isForcedByQuest = IsForcedByQuest(guid);

            var isAvailableInQuest = IsAvailableInQuest(guid);
            
            var metaItem = MainSingleton.Instance.PlayerManager.LocalPlayer.Mutators.AvailableMutators.FirstOrDefault(x => GUIDUnion.Lhs(x.AssetRef.GUID, guid));

            var mutatorToggle = toggle.Q<Toggle>();
            
            if (metaItem.AssetRef != null)
            {
                // Only mutators the player has get a new state; unowned ones only get fresh
                // tooltip data below.
                SetMutatorState(toggle, locked, metaItem.AccessLevel == EAccessLevel.Claimable, isForcedByQuest, isAvailableInQuest);
            }
            else
            {
                metaItem = MainSingleton.Instance.PlayerManager.LocalPlayer.Mutators.UnownedMutators
                    .FirstOrDefault(x => GUIDUnion.Lhs(x.AssetRef.GUID, guid));
            }

            if (metaItem.AssetRef != null)
            {
                // The indexer needs a tooltip stored for this GUID, which every MakeMutatorEntry
                // call adds.
                var tooltip = _mainMutatorTooltips[guid];
                
                var info = metaItem.AssetRef.GetContextInfo();
                
                tooltip.Data = new ContextHoverData(info, EContextInteractionType.Hover);
            }
            
            // The tick is cleared only for a locked, non-claimable, non-forced mutator that the
            // quest allows.
            if (!locked || metaItem.AccessLevel == EAccessLevel.Claimable || isForcedByQuest || !isAvailableInQuest) continue;
                
            mutatorToggle.SetValueWithoutNotify(false);
        }
        
        // Runs after the loop above, so every selected mutator ends ticked; SetValueWithoutNotify
        // keeps the value callback, and with it the hub calls, from firing.
        foreach (var listElement in _selectedMutatorsList._selectable)
        {
            if (!_mutatorToggles.TryGetValue(listElement.Key, out var mutatorToggle)) continue;
            
            mutatorToggle.Q<Toggle>().SetValueWithoutNotify(true);
            mutatorToggle.parent.RemoveFromClassList(MUTATOR_UNSEEN_STYLE);
        }
        
        UpdateSelectedMutatorsCount();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsForcedByQuest(GUIDUnion guid)
    {
        // The GUID is rebuilt from its string form and compared with GUIDUnion.Lhs against each
        // forced mutator.
        return _shownQuest.ForcedMutators.Exists(m => GUIDUnion.Lhs(m.GUID, new GUIDUnion(guid.ToString())));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsAvailableInQuest(GUIDUnion guid)
    {
        // Available means not on the quest's blacklist.
        return !_shownQuest.MutatorsBlacklist.Contains(new GUIDUnion(guid.ToString()));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetMutatorState(Toggle toggle, bool locked, bool claimable, bool isForced, bool isAvailableInQuest)
    {
        // The toggle's parent must be a StateVE; MakeMutatorEntry places each toggle inside one.
        SetMutatorState((StateVE)toggle.parent, locked, claimable, isForced, isAvailableInQuest);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetMutatorState(StateVE state, bool locked, bool claimable, bool isForced, bool isAvailableInQuest)
    {
        // Priority runs from not in whitelist (unless claimable) to forced, then locked, then the
        // default state. Example: forced and locked gives "forced", while blacklisted but
        // claimable and locked gives "claimable". Each non-default state clears the unseen class
        // from the toggle.
        if (!isAvailableInQuest && !claimable)
        {
            state.SetState("notinwhitelist");

            state.Q<Toggle>().RemoveFromClassList(MUTATOR_UNSEEN_STYLE);
        }
        else if (isForced)
        {
            state.SetState("forced");

            state.Q<Toggle>().RemoveFromClassList(MUTATOR_UNSEEN_STYLE);
        }
        else if (locked)
        {
            state.SetState(claimable ? "claimable" : "locked");

            state.Q<Toggle>().RemoveFromClassList(MUTATOR_UNSEEN_STYLE);
        }
        else
        {
            state.SetState();
        }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CheckForUnseenMutators()
    {
        var seen = ApplicationMemory.GetOrMigrateKeyAndValue("SeenMutatorUnlocks", string.Empty);

        var seenArray = string.IsNullOrEmpty(seen) ? Array.Empty<string>() : seen.Split(":");

        var unseenCount = 0;
        
        foreach (var (guid, element) in _mutatorToggles)
        {
            // Seen GUIDs are skipped.
            if (Array.IndexOf(seenArray, guid.ToString()) != -1) continue;

            var toggle = element.parent;
            
            // Forced and blacklisted mutators never count as unseen.
            if (IsForcedByQuest(guid) || !IsAvailableInQuest(guid))
            {
                toggle.RemoveFromClassList(MUTATOR_UNSEEN_STYLE);
                
                continue;
            }
            
            ++unseenCount;

            toggle.AddToClassList(MUTATOR_UNSEEN_STYLE);
        }
        
        // With nothing unseen, the badge is hidden with a white tint; otherwise it turns red and
        // shows the count, for example 3 as "3".
        if (unseenCount <= 0)
        {
            _unseenCounter.parent.style.unityBackgroundImageTintColor = Color.white;
            
            _unseenCounter.style.display = DisplayStyle.None;
            
            _unseenCounter.parent.RemoveState("unseen");
            
            return;
        }
        
        _unseenCounter.parent.style.unityBackgroundImageTintColor = Color.red;
        
        _unseenCounter.style.display = DisplayStyle.Flex;
        
        _unseenCounter.parent.AddToClassList("unseen");
        
        _unseenCounter.text = unseenCount.ToString();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Toggle MakeMutatorEntry(VisualElement parent, GUIDUnion guid, IResourceAssetContextInfo info, bool mainTooltip = false)
    {
        // Builds the entry (mutator-entry), then a SelectableVE bound to the GUID, then a StateVE
        // named mutator-state, then the toggle, plus an overlay of unlocked, locked and icon
        // elements beside the StateVE.
        var e = new VisualElement();

        parent.Add(e);
        
        e.AddToClassList(MUTATOR_ENTRY_STYLE);
        
        var svve = new SelectableVE
        {
            bindingPath = guid,
        };

        var sve = new StateVE();
        
        svve.Add(sve);
        
        sve.name = MUTATOR_STATE;

        var toggle = new Toggle
        {
            name = "mutator-toggle",
        };
        
        // Events whose element sits under the overlay are ignored. Otherwise, the SelectableVE two
        // levels up is selected or unselected to match the new value, both in the selected list
        // and in HubMutatorManager, and the label is recounted.
        toggle.RegisterValueChangedCallback((evt) =>
        {
            if (!((VisualElement)evt.target).parent.parent.TryQuery(out Toggle toggle))
                return;
            
            if (!evt.target.TryQuery(out VisualElement element)
                || element.parent.name == MUTATOR_OVERLAYS)
            {
                return;
            }

            var svve = (SelectableVE)element.parent.parent;

            if (evt.newValue)
            {
                svve.AddState(SelectableVE.SelectedState);
                
                _selectedMutatorsList.SelectElement(svve, true);

                SelectMutator(guid);
                
                toggle.value = true;
            }
            else
            {
                svve.RemoveState(SelectableVE.SelectedState);
                
                _selectedMutatorsList.UnselectElement(guid, svve);

                UnselectMutator(guid);
                
                toggle.value = false;
            }
            
            UpdateSelectedMutatorsCount();
        });

        toggle.AddToClassList(MUTATOR_TOGGLE_STYLE);
        
        var icon = new VisualElement();
        
        icon.AddToClassList(MUTATOR_ICON_STYLE);

        icon.SetBackgroundImage(info);

        var overlay = new VisualElement();

        overlay.name = MUTATOR_OVERLAYS;

        // The overlay ignores the pointer, so clicks reach the toggle below it.
        overlay.pickingMode = PickingMode.Ignore;

        var unlocked = new VisualElement();
        
        var locked = new VisualElement();
        
        locked.AddToClassList(MUTATOR_LOCKED_ICON_STYLE);
        
        svve.Add(sve);

        sve.Add(toggle);
        
        overlay.Add(unlocked);

        overlay.Add(locked);

        overlay.Add(icon);

        svve.Add(overlay);

        e.Add(svve);

        sve.RegisterCallback<PointerEnterEvent>((evt) =>
        {
            var state = (StateVE)evt.target;
            
            var s = (SelectableVE)state.parent;
            
            state.RemoveFromClassList(MUTATOR_UNSEEN_STYLE);
            
            // Appends ":" and the GUID; for example, "" becomes ":g1", then ":g1:g2". Hovering
            // again appends again.
            ApplicationMemory.SetKeyAndValue("SeenMutatorUnlocks", $"{ApplicationMemory.GetOrMigrateKeyAndValue("SeenMutatorUnlocks", String.Empty)}:{s.bindingPath}");
            
            // The badge is recounted right after the hover.
            CheckForUnseenMutators();
        });
        
        // Only with mainTooltip true does the toggle join the set that UpdateMutatorStates and
        // CheckForUnseenMutators walk.
        if (mainTooltip)
            _mutatorToggles[guid] = toggle;

        _mainMutatorTooltips[guid] = e.AttachTooltip(new MutatorTooltipVE());

        _mainMutatorTooltips[guid].Data = new ContextHoverData(info, EContextInteractionType.Hover);
        
        return toggle;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SelectMutator(GUIDUnion guid)
    {
        // Both forwards do nothing without a hub mutator manager.
        HubMutatorManager.Instance?.AddMutator(guid);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnMutatorAdded(GUIDUnion guid)
    {
        // The four handlers only recount, and only when the active quest lets mutators be changed.
        if (!MainSingleton.Instance.QuestManager.ActiveQuestAsset.CanModifyMutators) 
            return;

        UpdateSelectedMutatorsCount();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnMutatorSelected(GUIDUnion guid)
    {
        if (!MainSingleton.Instance.QuestManager.ActiveQuestAsset.CanModifyMutators) 
            return;
        
        UpdateSelectedMutatorsCount();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UnselectMutator(GUIDUnion guid)
    {
        HubMutatorManager.Instance?.RemoveMutator(guid);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnMutatorRemoved(GUIDUnion guid)
    {
        if (!MainSingleton.Instance.QuestManager.ActiveQuestAsset.CanModifyMutators) 
            return;

        UpdateSelectedMutatorsCount();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnMutatorUnselected(GUIDUnion guid)
    {
        if (!MainSingleton.Instance.QuestManager.ActiveQuestAsset.CanModifyMutators) 
            return;
        
        UpdateSelectedMutatorsCount();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsMutatorSelected(GUIDUnion guid)
    {
        // Returns false when there is no hub mutator manager.
        return HubMutatorManager.Instance != null && HubMutatorManager.Instance.SelectedMutators.Contains(guid);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateSelectedMutatorsCount()
    {
        System.Text.StringBuilder stringBuilder = new StringBuilder();
        
        // mspace=figures gives each digit the same width; for example, 2 of 5 gives
        // "<mspace=figures>2</mspace>/<mspace=figures>5</mspace>", shown as 2/5.
        stringBuilder.Append("<mspace=figures>").Append(_selectedMutatorsList._selectableCount).Append("</mspace>/<mspace=figures>").Append(_maxMutatorsCount).Append("</mspace>");

        _mutatorsSelectedLabel.text = stringBuilder.ToString();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ResourceAssets.IResourceAssetContextInfo GetMutatorInfo(GUIDUnion guid)
    {
        // The player's available mutators are searched first; First on the unowned ones throws
        // when neither list has the GUID.
        var meta = MainSingleton.Instance.PlayerManager.LocalPlayer.Mutators.AvailableMutators.FirstOrDefault(x => GUIDUnion.Lhs(x.AssetRef.GUID, guid));

        if (meta.AssetRef == null)
            meta = MainSingleton.Instance.PlayerManager.LocalPlayer.Mutators.UnownedMutators.First(x => GUIDUnion.Lhs(x.AssetRef.GUID, guid));

        return meta.AssetRef;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnShownQuestChangedInGalaxyMap(QuestAsset quest)
    {
        foreach (var (key, value) in _selectedMutatorsList._selectable)
        {
            // Selected mutators that the quest lists, as held or forced, lose their unseen mark
            // before the badge is recounted.
            if (!quest.MutatorHolder.Guids.Contains(key) && !quest.ForcedMutators.Exists(m => GUIDUnion.Lhs(m.GUID, key)))
                continue;
            
            value.parent.parent.RemoveFromClassList(MUTATOR_UNSEEN_STYLE);
        }
        
        CheckForUnseenMutators(); 
    }
    
    /// <summary>
    /// Required by IInRoomCallbacks; AddSubscriptions registers this menu with PhotonUtility.
    /// </summary>
    public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
    {
    }

    public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
    {
    }

    public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {
    }

    public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
    {
    }

    public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
    {
    }

    /// <summary>
    /// Names the five entry states that SetMutatorState sets as state strings.
    /// </summary>
    public enum MutatorStates
    {
        Default,
        Locked,
        NotInWhitelist,
        Claimable,
        Forced,
    }
}
