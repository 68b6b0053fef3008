/*
 * Runs the personal loadout terminal screen. Start spawns the preview character into
 * PlayerRenderer's static fields, builds a tab of item buttons for each visible vanity category
 * and a panel of emote buttons, and wires the back button, emote toggle, exp bar, terminal events
 * and voice-session events. Each category's buttons are recorded in playerLookup, so later
 * selection calls can find and re-icon them by container and slot. Item choices collect in
 * _customizationChangesCache, which is seeded from the current head, shoulder, chest and jetpack
 * picks, with GUIDUnion.Empty standing for a category's default. OnDestroy removes the terminal,
 * voice-session and settings handlers and calls PlayerRenderer.Cleanup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FMODUnity;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Vector2 = UnityEngine.Vector2;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Traits;
using UnityEngine.Assertions;
using SYSALIN.Game;
using SYSALIN.Client;
using SYSALIN.Client.Player;
using SYSALIN.Client.Player.HUD;
using SYSALIN.Game.Player;
using Unity.Mathematics;
using ResourceAssets;
using Photon.Pun;
using UI.Core;
using ExitGames.Client.Photon;
using Gameplay.Terminals;
using PlayFab.ClientModels;

namespace UI.PersonalLoadout
{
  public class PersonalLoadoutTerminal : MonoBehaviour, NavigatableUI
  {
    [SerializeField] public VisualTreeAsset UnlockItemPrefab;
    [SerializeField] public GameObject CharacterRendererPrefab;
    [SerializeField] public Vector3 CharacterRendererSpawnPosition;
    [SerializeField] public TerminalScreen TerminalScreen;
    [SerializeField] public bool ShowLockedItemDropChances;

    //Camera Look Offset
    [SerializeField] public Vector3 headZoomInLocalOffset = new Vector3(0, 0f, -1.2f);
    [SerializeField] public Vector3 shoulderZoomInLocalOffset = new Vector3(0, 0.4f, -1.2f);
    [SerializeField] public Vector3 chestZoomInLocalOffset = new Vector3(0, 0.4f, -1.2f);
    [SerializeField] public Vector3 jetpackZoomInLocalOffset = new Vector3(0, 0f, -1.2f);

    public PlayerLookup playerLookup;
    public ItemSelectionPanel selectionPanel;
    public PlayerRenderer playerRenderer;
    public VisualElement root;
    public TabsRibbon tabs;
    public Button backButton;
    public LoadoutItemVE emotesPanelToggle;
    /// <summary>
    /// Pending pick for each category container, with Empty marking the default, as SelectItem
    /// writes it.
    /// </summary>
    public Dictionary<IUnlockableDataContainer, GUIDUnion> _customizationChangesCache;
    /// <summary>
    /// For each multi-slot container, the pick for each slot index, filled by
    /// SelectAllMultiSlotItemsIn.
    /// </summary>
    public Dictionary<IDefaultableMultiSlotContainer, Dictionary<int, GUIDUnion>> _customizationChangesCacheMultiSlot;

    public VisualElement rankingOverview;
    public VisualElement emotesPanel;
    public List<LoadoutItemVE> emoteItems;
    public RewardExpBar expBar;
    public UIDocument doc;
    public IUnlockableDataContainer shownCategory;
    /// <summary>
    /// A value of -1 means no slot of a multi-slot category is selected. SelectedCategory resets
    /// it, and SelectItem does nothing for such a category while it stays -1.
    /// </summary>
    public int selectedMultiSlotIndex = -1;
    public bool initialized = false;

    public IEnumerator Start()
    {
      initialized = false;
      _customizationChangesCache = new();
      _customizationChangesCacheMultiSlot = new();
      emoteItems = new();
      selectionPanel = ItemSelectionPanel.Instance;
      playerRenderer = gameObject.GetComponentInChildren<PlayerRenderer>();
      doc = GetComponent<UIDocument>();
      root = doc.rootVisualElement;
      // playerLookup starts with empty button maps, which the category loop below fills.
      playerLookup = new PlayerLookup { root = root, lookupButtons = new(), lookupButtonsSlotted = new() };
      // The preview character and its animator are kept in PlayerRenderer's static fields, which
      // are shared by every PlayerRenderer.
      PlayerRenderer.characterInstance = Instantiate(CharacterRendererPrefab, CharacterRendererSpawnPosition, Quaternion.identity);
      PlayerRenderer.animator = PlayerRenderer.characterInstance.GetComponentInChildren<Animator>();

      PlayerRenderer.playerRenderCamera = GetComponentInChildren<Camera>();
      tabs = root.Q<TabsRibbon>();
      expBar = GetComponent<RewardExpBar>();
      rankingOverview = root.Q("RankingsOverview");
      backButton = root.Q<Button>("back-button");
      emotesPanelToggle = root.Q<LoadoutItemVE>("unlock-item-emotes");
      emotesPanel = root.Q("emotes");

      //initial camera zoom and pos
      PlayerRenderer.playerRenderCamera.transform.localPosition = headZoomInLocalOffset;

      //Assert to help ensure root visual element spawned renderer into exists
      Assert.IsNotNull(PlayerRenderer.playerRenderCamera);

      //Assertion to test for the terminal screen
      Assert.IsNotNull(TerminalScreen);
      TerminalScreen.OnPanelActivationChanged += OnPanelActivationChanged;

      // setup vanity
      var categories = from wrapper in ResourceAssetRegistry.Instance.All<VanityCategoryDef>()
                       let def = wrapper.Data
                       where def.Presentable.DisplayInMenus
                       orderby def.Presentable.Order
                       select def;
      // j indexes tabs in the ribbon. It moves past a category only when that category reaches the
      // end of the loop, so categories skipped by their conditions take no index.
      int j = 0;
      foreach (var category in categories)
      {
        //Hide category if conditions are not met
        if (!category.ConditionGroup.Evaluate())
        {
          continue;
        }

        // A category spawned in the loadout UI with more than one item gets its default container
        // inserted first, at index 0.
        if (category.SpawnInLoadoutUI && category.UnlockablePresentables.Count > 1)
        {
          category.UnlockablePresentables.Insert(0, category.DefaultContainer);
        }

        var unlockVETemplate = UnlockItemPrefab.CloneTree();
        VisualElement unlockItemVE = unlockVETemplate.Q("Wrapper");

        tabs.AddTab(unlockItemVE, category.Presentable.InGameName);

        // A tab whose element AddTab did not attach to a parent gets no item buttons.
        if (unlockItemVE.parent == null)
        {
          continue;
        }
        unlockItemVE.parent.style.flexGrow = 1;

        // With fewer than two unlocked items, the default button just shows the default's tooltip.
        // With two or more, the random option gets its own label class, border colour, background
        // art and a random-loadout tooltip, and its emblem and lock overlay are hidden.
        if (category.UnlockablePresentables.Where(x => x.Data.IsUnlockedForPlayer).Count() < 2)
        {
          unlockItemVE.Q<LoadoutItemVE>("default").SetContext(new ItemTooltipViewModel(category.DefaultContainer.Data));
        }
        else
        {
          VisualElement randomOption = unlockItemVE.Q<LoadoutItemVE>($"{category.Presentable.Name}-random");
          Label randomLabel = randomOption.Q<Label>("label");
          randomLabel.AddToClassList("loadout-random-label");
          // Colour components are given as byte values divided by 255, since Color takes values
          // from 0 to 1.
          randomOption.Q("border-ve").style.borderTopColor = new StyleColor(new Color(210f / 255f, 65f / 255f, 59f / 255f, 1));
          VisualElement randomBackground = randomOption.Q<VisualElement>("background");
          randomBackground.style.backgroundImage = Background.FromTexture2D(ResourceAssetRegistry.Instance.Asset("Assets/Art/UI/Personalize/unlockable_randomx.png").Data.Resource);
          randomOption.Q("emblem").AddToClassList("hidden");
          randomOption.Q<VisualElement>("locked-overlay").AddToClassList("hidden");
          // The random option's userData is expected to hold its tooltip manipulator; any other
          // object there makes this cast throw.
          TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> tooltipManipulator = (TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>)randomOption.userData;
          tooltipManipulator.SetContext(new RandomLoadoutTooltipViewModel());
        }

        List<LoadoutItemVE> presentables = new();
        // Only lockable items outside the PaidUnlock tier get buttons, and each is placed in the
        // item container of tab j.
        foreach (var option in category.UnlockablePresentables.OfType<ILockableDataContainer>().Where(x => x.Lockable.EconomyTier is not EconomyTier.PaidUnlock))
        {
          var unlockableVETemplate = UnlockItemPrefab.CloneTree();
          VisualElement unlockableItemVE = unlockableVETemplate.Q("Wrapper");
          tabs[j].Q("item-container").Add(unlockableItemVE);

          LoadoutItemVE itemVE = unlockableItemVE.Q<LoadoutItemVE>("unlockable");

          itemVE.SetIconFromDef(option);
          itemVE.SetContext(new ItemTooltipViewModel(option));
          // An item still locked with a positive unlock level shows the lock, and its tooltip is
          // replaced with a level message; an unlock level of 5 gives "Level 5 required" with the
          // number colour-tagged.
          if (!option.IsUnlockedForPlayer && option.Lockable.UnlockLevel > 0)
          {
            itemVE.SetLockedState(true);
            string lockedMessage = "Level <color=#8274cc>" + option.Lockable.UnlockLevel + "</color> required";
            itemVE.SetContext(new ItemTooltipViewModel(option, lockedMessage));
          }

          presentables.Add(itemVE);
        }

        // Buttons are keyed by the category's Container, and Dictionary.Add throws if two
        // categories share a container.
        playerLookup.lookupButtonsSlotted.Add(category.Container, presentables);

        // default hide all of the presentable buttons
        foreach (VisualElement row in tabs[j].Q("item-container").Children().ToList())
        {
          row.style.display = DisplayStyle.None;
        }

        j++;
      }



      // Setup Emotes
      foreach (var wrapper in ResourceAssetRegistry.Instance.All<EmoteDef>())
      {
        var option = wrapper.Data;
        // Emotes without an audio clip get no button.
        if (option.AudioClip == null)
        {
          continue;
        }
        VisualElement emotePrefab = UnlockItemPrefab.CloneTree();
        VisualElement emoteWrapperVE = emotePrefab.Q("Wrapper");
        emotesPanel.Add(emoteWrapperVE);

        LoadoutItemVE emoteVE = emoteWrapperVE.Q<LoadoutItemVE>("unlockable");

        emoteItems.Add(emoteVE);
        emoteVE.SetIconFromDef(option);
        emoteVE.SetContext(new ItemTooltipViewModel(option));

        if (!option.IsUnlockedForPlayer)
        {
          emoteVE.SetLockedState(true);
          // The locked tooltip uses the first case that applies: custom locked text, then an
          // unlock level, then a match streak, then the shop message. A kill streak of 1 reads
          // "Grant Last Kill" and of 3 "Grant 3 Consecutive Kills in a Match"; a survival streak
          // of 1 reads "Survive One Match".
          string lockedMessage;
          if (option.LockedMethodText != string.Empty)
          {
            lockedMessage = "<color=#8274cc>" + option.LockedMethodText + "</color>";
          }
          else if (option.Lockable.UnlockLevel > 0)
          {
            lockedMessage = "Level <color=#8274cc>" + option.Lockable.UnlockLevel + "</color> required";
          }
          else if (option.Lockable.MatchStreakUnlockRequirement > 0)
          {
            lockedMessage = option.Lockable.MatchStreakUnlock == MatchStreakDurationType.Kills
              ? $"Grant <color=#8274cc>{(option.Lockable.MatchStreakUnlockRequirement == 1 ? "Last Kill" : $"{option.Lockable.MatchStreakUnlockRequirement} Consecutive Kills in a Match")}</color>"
              : $"Survive <color=#8274cc>{(option.Lockable.MatchStreakUnlockRequirement == 1 ? "One Match" : $"{option.Lockable.MatchStreakUnlockRequirement} Consecutive Matches")}</color>";
          }
          else
          {
            lockedMessage = "Purchase in Hook Shop";
          }

          emoteVE.SetContext(new ItemTooltipViewModel(option, lockedMessage));
        }

        // The emote currently chosen in the player's consumable customization starts selected.
        if (wrapper.Equals(NetworkController.PlayerData.Customization.Consumable.SelectedEmote))
        {
          emoteVE.Select(true);
        }
        // Every emote's lock overlay, locked or not, has hidden swapped for hidden-overlay and
        // picks pointer events by position.
        VisualElement overlayVE = emoteVE.Q<VisualElement>("locked-overlay");
        if (overlayVE.ClassListContains("hidden"))
        {
          overlayVE.RemoveFromClassList("hidden");
        }
        overlayVE.AddToClassList("hidden-overlay");
        overlayVE.pickingMode = PickingMode.Position;
      }


      emotesPanelToggle.clicked += OnEmotesPanelToggled;


      //back button
      backButton.clicked += BackClicked;

      // The exp bar is enabled only in private mode, and when it is enabled it is refreshed at
      // once.
      expBar.enabled = NetworkController.InPrivateMode;
      if (expBar.enabled)
      {
        UpdateXpBar();
      }

      // Muted events from the current private voice session set the exp bar's enabled state
      // through OnLogBookVisibilityChanged. OnDestroy removes the handler if a session exists at
      // that point.
      if (GameManager.VivoxSessions.CurrentPrivateSession is not null)
      {
        GameManager.VivoxSessions.CurrentPrivateSession.Muted += OnLogBookVisibilityChanged;
      }

      expBar.OpenLogBookBtn.onClick.AddListener(PassManager.Instance.OpenPassFromPersonalLoadout);

      GameData.SettingsInstance.OnAnimsChanged += expBar.SetLevelUpAnimation;

      // The cache is seeded with the current head, shoulder, chest and jetpack picks, so those
      // four containers are present before any category is selected.
      var sessionsAPI = new PlayerSessionsData.Customization();
      IUnlockableDataContainer headContainer = sessionsAPI.GetHeadContainer();
      GUIDUnion headGuid = sessionsAPI.GetHead();
      this._customizationChangesCache[headContainer] = headGuid;

      IUnlockableDataContainer shoulderContainer = sessionsAPI.GetShoulderContainer();
      GUIDUnion shoulderGuid = sessionsAPI.GetShoulder();
      this._customizationChangesCache[shoulderContainer] = shoulderGuid;

      IUnlockableDataContainer chestContainer = sessionsAPI.GetChestContainer();
      GUIDUnion chestGuid = sessionsAPI.GetChest();
      this._customizationChangesCache[chestContainer] = chestGuid;

      IUnlockableDataContainer jetpackContainer = sessionsAPI.GetJetpackContainer();
      GUIDUnion jetpackGuid = sessionsAPI.GetJetpack();
      this._customizationChangesCache[jetpackContainer] = jetpackGuid;


      // Every animator layer weight on the spawned character is set to zero.
      for (int i = 0; i < PlayerRenderer.animator.layerCount; i++)
      {
        PlayerRenderer.animator.SetLayerWeight(i, 0);
      }

      // initialized is set before the two frame yields that end the coroutine.
      initialized = true;
      yield return null;
      yield return null;
    }


    public void UpdateXpBar()
    {
      expBar.Refresh();
    }
    public void Enter()
    {
      gameObject.SetActive(true);
      UpdateUnseen();
    }

    public void OnDestroy()
    {
      PlayerData.Customization.UnseenChange.OnUnseenChanged -= UpdateUnseen;

      if (GameManager.VivoxSessions.CurrentPrivateSession is not null)
      {
        GameManager.VivoxSessions.CurrentPrivateSession.Muted -= OnLogBookVisibilityChanged;
      }

      GameData.SettingsInstance.OnAnimsChanged -= expBar.SetLevelUpAnimation;
      TerminalScreen.OnPanelActivationChanged -= OnPanelActivationChanged;

      //If destroyed, get rid of static player renderer reference, re-allowing camera to still be enabled properly。
      PlayerRenderer.Cleanup();
    }

    public void UpdateUnseen()
    {
      // The shown category's unseen state is set through Vanity.SetUnseen using its own index.
      // Then each selected button whose item is unlocked takes that index's unseen flag and count.
      if (this.shownCategory != null && this.shownCategory is ILockableDataContainer lockableCategory)
      {
        int index = PlayerData.Customization.Vanity.GetIndex(lockableCategory);
        PlayerData.Customization.Vanity.SetUnseen(index, index, lockableCategory, PlayerData.Customization.Ranked.GetRankedTier(), false);
        foreach (LoadoutItemVE item in this.playerLookup.lookupButtonsSlotted[this.shownCategory])
        {
          if (!item.Selected)
          {
            continue;
          }
          if (item.Presentable is ILockableDataContainer lockableDataContainer && lockableDataContainer.LockableData.IsUnlockedForPlayer)
          {
            item.SetUnseen(NetworkController.PlayerData.Customization.Vanity.GetUnseen(index), NetworkController.PlayerData.Customization.Vanity.GetNumUnseen(index));
          }
        }
      }
    }

    public void UpdateUnseen(IResourceAssetContainer container, GUIDUnion union)
    {
      int selectedMultiSlotIndex = this.selectedMultiSlotIndex;
      // The slot is the selected slot for a multi-slot container that has a slot chosen, and 0
      // otherwise: index -1 gives 0, and index 2 on a single-slot container also gives 0.
      selectedMultiSlotIndex = container is IDefaultableMultiSlotContainer multiSlotContainer && selectedMultiSlotIndex > -1 ? selectedMultiSlotIndex : 0;
      if (container is not IUnlockableDataContainer unlockableDataContainer)
      {
        return;
      }
      // In private mode the pick comes from GameManager.VanityData, otherwise from
      // InVenuePlayerData. If there is no pick, nothing is updated.
      GUIDUnion? selectedID = NetworkController.InPrivateMode? GameManager.VanityData.GetGuidUnion(unlockableDataContainer, selectedMultiSlotIndex):
        InVenuePlayerData.GetGUIDUnion(unlockableDataContainer, selectedMultiSlotIndex);
      if (!selectedID.HasValue)
      {
        return;
      }
      if (selectedID.Value.IsPresentable(out var presentableWrapper))
      {
        IPresentableResourceAsset presentable = presentableWrapper.Data;
        // Without lock data, only the lookup button is updated. With lock data, the slot button
        // and the selection panel's unseen state for the passed union are updated as well.
        if (container is not ILockableDataContainer lockable)// no lockability info
        {
          this.playerLookup.Update(unlockableDataContainer, presentable);
          return;
        }
        else// lockability info
        {
          this.playerLookup.UpdateSlot(unlockableDataContainer, presentable, selectedMultiSlotIndex);
          this.selectionPanel.UpdateUnseenItem(lockable, union);
        }
      }
      else if (selectedID.Value.IsDef<PerkCategoryDef>(out var categoryWrapper)
        && categoryWrapper.Data is PerkCategoryDef category)
      {
        // A perk category pick is shown using the category's FreeDefault presentable.
        IPresentableResourceAsset presentable = category.FreeDefault;
        this.playerLookup.UpdateSlot(unlockableDataContainer, presentable, selectedMultiSlotIndex);
        this.selectionPanel.UpdateUnseenItem(category, union);
      }
    }

    public void SelectedCategory(IUnlockableDataContainer container, int slot)
    {
      // Paged options are shown for single-slot categories and hidden for multi-slot ones.
      this.tabs.SetActiveTab(container.Data.TabPosition);
      _ = this.playerLookup.root.Q("paged-options").style.display = DisplayStyle.Flex;
      this.selectedMultiSlotIndex = -1;
      if (container is IDefaultableMultiSlotContainer multiSlotContainer)
      {
        _ = this.playerLookup.root.Q("paged-options").style.display = DisplayStyle.None;

        // A locked multi-slot category stops here, leaving no slot selected and the cache
        // untouched.
        if (!container.Lockable.IsUnlockedForPlayer)
        {
          return;
        }

        //update ui display
        foreach (LoadoutItemVE item in this.playerLookup.lookupButtonsSlotted[container])
        {
          item.Select(false);
        }

        // selectedMultiSlotIndex was reset to -1 above, so a slot of -1 always resolves to 0.
        if (slot == -1)
        {
          slot = this.selectedMultiSlotIndex == -1 ? 0 : this.selectedMultiSlotIndex;
        }
        // A slot beyond the category's buttons returns with no slot selected and none of its
        // buttons selected.
        if (slot >= this.playerLookup.lookupButtonsSlotted[container].Count)
        {
          return;
        }
        this.playerLookup.lookupButtonsSlotted[container][slot].Select(true);
        this.selectedMultiSlotIndex = slot;
      }

      //set cache to current if container isn't in there
      if (container is IUnlockableDataContainer unlockableDataContainer && !this._customizationChangesCache.ContainsKey(unlockableDataContainer))
      {
        // Only containers not yet cached are seeded, from InVenuePlayerData at the current slot
        // index, so pending picks are not overwritten when a category is revisited.
        IUnlockableDataContainer unlockableAPI = unlockableDataContainer;
        _ = this._customizationChangesCache.TryAdd(unlockableAPI, InVenuePlayerData.GetGUIDUnion(unlockableAPI, this.selectedMultiSlotIndex));
      }
    }

    public void SwitchToRankings()
    {
      this.rankingOverview.Q("RankedFanfare").style.display = DisplayStyle.Flex;
    }

    public void SelectItem(IUnlockableDataContainer category, GUIDUnion union, bool isLockedItem)
    {
      // For a multi-slot category, the selected slot's button takes the new icon, and with no slot
      // selected nothing changes. A single-slot category's button is re-iconed only for perk
      // category picks.
      if (category is IDefaultableMultiSlotContainer multiSlotContainer)
      {
        if (this.selectedMultiSlotIndex == -1)
        {
          return;
        }
        this.playerLookup.lookupButtonsSlotted[category][this.selectedMultiSlotIndex].SetIconFromDef(union.Presentable());
      }
      else
      {
        if (union.IsPresentable<PerkCategoryDef>())
        {
          this.playerLookup.lookupButtons[category].SetIconFromDef(union.Presentable());
        }
      }
      this.playerLookup.UpdateSlot(category, union.Data as IPresentableResourceAsset, selectedMultiSlotIndex);
      // Choosing the category's default stores GUIDUnion.Empty rather than the default's own
      // union.
      this._customizationChangesCache[category] = category.DefaultContainer.Equals(union) ? GUIDUnion.Empty : union;

      // Picking an unlocked item hides the back button.
      if (!isLockedItem)
      {
        this.backButton.style.display = DisplayStyle.None;
      }
    }

    public void BackClicked()
    {
      this.root.Q("LoadoutScreen").Q("tabs").style.display = DisplayStyle.Flex;
    }

    public void OnEmotesPanelToggled()
    {
      // The panel's new state is the opposite of the toggle's Selected flag, and the toggle is
      // then set to match.
      bool show = !this.emotesPanelToggle.Selected;
      this.emotesPanel.style.display = show ? DisplayStyle.Flex : DisplayStyle.None;
      this.emotesPanelToggle.Select(show);
    }

    public void OnPanelActivationChanged(bool isActive)
    {
      // Only deactivation has an effect: the emote panel closes and its toggle is deselected.
      if (isActive)
      {
        return;
      }
      this.emotesPanel.style.display = DisplayStyle.None;
      this.emotesPanelToggle.Select(false);
    }

    public void SelectAllMultiSlotItemsIn(IDefaultableMultiSlotContainer container)
    {
      if (!this._customizationChangesCacheMultiSlot.ContainsKey(container))
      {
        this._customizationChangesCacheMultiSlot[container] = new Dictionary<int, GUIDUnion>();
      }
      // Every slot that has a button is recorded, with Empty for slots holding the default and the
      // slot's GUID otherwise; a container with three slot buttons fills keys 0 to 2.
      for (int i = 0; i < this.playerLookup.lookupButtonsSlotted[container as IUnlockableDataContainer].Count; i++)
      {
        this._customizationChangesCacheMultiSlot[container][i] = container[i].Equals(container.DefaultContainer) ? GUIDUnion.Empty : container[i].ThisBackToGuid;
      }
    }

    public void OnLogBookVisibilityChanged(bool visible)
    {
      this.expBar.enabled = visible;
    }

    public void OnEnterUI()
    {
      // OnEnterUI and OnLeaveUI mirror each other, toggling this object's camera, the root's
      // opacity and visibility, the cursor and initialized.
      this.GetComponent<Camera>().enabled = true;
      this.root.style.opacity = 255;
      this.root.style.visibility = Visibility.Visible;
      UnityEngine.Cursor.visible = true;
      this.initialized = true;
    }

    public void OnLeaveUI()
    {
      this.GetComponent<Camera>().enabled = false;
      this.root.style.opacity = 0;
      this.root.style.visibility = Visibility.Hidden;
      UnityEngine.Cursor.visible = false;
      this.initialized = false;
    }

    public void OnNext(InputAction.CallbackContext a)
    {
    }

    public void OnPrev(InputAction.CallbackContext a)
    {
    }
  }
}
