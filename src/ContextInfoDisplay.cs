/*
 * Drives the context panel: a hover card for the hovered interactable, a carry card for what the
 * local player holds, and a keybind strip. Awake caches the UI parts by name and hooks the static
 * hover event. Start routes the local player's carry and interaction events through one listener
 * collection, and also refreshes on unlocks and wheel-menu changes. Refresh re-applies the stored
 * hover provider and re-reads the carried object, so any of these events rebuilds both cards.
 * OnDestroy removes the static hooks and disposes the listeners and both cards.
 */
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using Client.Player.Interactions;
using Gameplay.Carryables;
using UI.HUD;
using UnityEngine;
using UnityEngine.UIElements;


public class ContextInfoDisplay : HUDElement
{
    public static ContextInfoDisplay Instance;
    public UIDocument doc;

    public ContextInfoVE hoverContextVe;
    public ContextInfoVE carryContextVE;
    public ContextInfoProvider currentHover;
    public ContextInfoProvider currentCarryable;
    public VisualElement carryableContainer;
    public VisualElement keybindsContainer;
    public VisualElement interactiveInfo;
    public AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
    public float cachedInteractionDurationS;

    public void Awake()
    {
        Instance = this;
        doc = GetComponent<UIDocument>();
        // container is the base HUDElement field, so EnableUI and the base SetDisplay act on this
        // document's root.
        container = doc.rootVisualElement;
        hoverContextVe = container.Q<ContextInfoVE>("hover-context");
        carryContextVE = container.Q<ContextInfoVE>("carry-context");
        carryableContainer = container.Q("carryable-container");
        keybindsContainer = container.Q("keybinds");
        interactiveInfo = container.Q("interactive-info");
        // This is a static event, so OnDestroy removes it. Because it is hooked in Awake, hovering
        // before Start still updates the hover card.
        InteractionProvider.HoveredChanged += OnHoverChanged;
    }

    public void Start()
    {
        // The handlers go into _listeners, so disposing it in OnDestroy drops them all at once.
        LocalPlayer.GetLocalPlayerEvent(_listeners,
                                       player =>
                                       {
                                           _listeners.Register(player.HeldCarryables, RemovedCarryable);
                                           _listeners.Register(player.HeldCarryables, AcquiredCarryable);
                                           _listeners.Register(player.OnInteractionStarted,
                                                               OnCarryableInteractionStarted);
                                           _listeners.Register(player.OnInteractionEnded, OnCarryableInteractionEnded);
                                           _listeners.Register(player.OnInteractionCancelled,
                                                               OnCarryableInteractionCancelled);
                                       });

        var unlockablePool = CachedPlayerQueries.GetUnlockablePool();
        HubFlowReporter.RegisterUnlockableUnlockedEvents(OnItemAddedToUnlockPool);
        // Applies the wheel menu's present state before subscribing, so the keybind strip is right
        // even if the menu opened earlier.
        WheelMenuVisibilityChanged(WheelMenuDisplay.IsOpen);
        WheelMenuDisplay.VisibilityChanged += WheelMenuVisibilityChanged;
    }

    public void EnableUI(bool enable)
    {
        container.Visible(enable);
    }

    public void WheelMenuVisibilityChanged(bool state)
    {
        SetKeybindsVisibility(!state);
    }

    public override void OnEnable()
    {
    }
    public override void OnDisable() { }

    public void OnDestroy()
    {
        InteractionProvider.HoveredChanged -= OnHoverChanged;
        WheelMenuDisplay.VisibilityChanged -= WheelMenuVisibilityChanged;
        _listeners?.Dispose();
        hoverContextVe?.Dispose();
        carryContextVE?.Dispose();
    }

    public void RemovedCarryable(ICarrier arg1, CarryableObject carryable) => Refresh();
    public void AcquiredCarryable(ICarrier arg1, CarryableObject carryable, ICarrier arg3) => Refresh();

    public void OnCarryableInteractionStarted()
    {
    }



    public void OnCarryableInteractionCancelled()
    {
    }

    public void OnCarryableInteractionEnded()
    {
    }


    public void ShowCarryableInteraction(bool shouldShow)
    {
    }

    /// <summary>
    /// The carry panel shows the context info of what the local player carries, and hides when
    /// the player carries nothing that has one.
    /// </summary>
    public void RefreshCarryable()
    {
        // Guards against a null static instance and a null carrier. When either is null, or the
        // carried object has no provider, currentCarryable becomes null and the container hides.
        CarryableObject carried = LocalPlayer.Instance != null ? LocalPlayer.Instance.Carrier?.Carryable : null;
        currentCarryable = carried != null ? carried.GetComponent<ContextInfoProvider>() : null;
        // The panel shows only when a provider with non-null ContextInfo exists. Otherwise Show is
        // skipped, so the card keeps its last text while hidden.
        carryableContainer.Visible(currentCarryable?.ContextInfo != null);
        if (currentCarryable?.ContextInfo != null)
        {
            carryContextVE.Show(currentCarryable.ContextInfo);
        }
    }

    public void OnHoverChanged(AbstractInteractable obj)
    {
        // An interactable without a ContextInfoProvider clears the hover card, the same as
        // hovering nothing.
        SetHoveredItem(obj != null ? obj.GetComponent<ContextInfoProvider>() : null);
    }
    public void SetHoveredItem(ContextInfoProvider provider)
    {
        currentHover = provider;
        if (provider != null)
        {
            // Expects ContextInfo to be set on any provider passed in. For example, Verb "Open"
            // and Noun "Door" give details "Open Door"; a null Verb gives just "Door".
            hoverContextVe.ttTitle.text = provider.ContextInfo.Action;
            hoverContextVe.ttDetails.text =
                provider.ContextInfo.Verb != null
                    ? $"{provider.ContextInfo.Verb} {provider.ContextInfo.Noun}"
                    : provider.ContextInfo.Noun;
        }
        else
        {
            hoverContextVe.ttTitle.text = "";
            hoverContextVe.ttDetails.text = "";
        }
        // Keybinds show only while something is hovered and the wheel menu is closed.
        SetKeybindsVisibility(WheelMenuDisplay.IsOpen == false && currentHover != null);
    }

    public void SetHoverContextInfo(ContextInfoViewModel info)
    {
    }


    public void Refresh()
    {
        // Passing the stored provider back in re-reads its ContextInfo, which picks up changes
        // made since the hover began.
        SetHoveredItem(currentHover);
        RefreshCarryable();
    }


    public void SetKeybindsVisibility(bool showKeybinds)
    {
        keybindsContainer.Visible(showKeybinds);
    }

    /// <summary>
    /// Any unlock triggers a full Refresh; the GUID and unlock type are not used.
    /// </summary>
    public void OnItemAddedToUnlockPool(GUIDUnion guidUnion, FabricatorModule.ItemUnlockType unlockType) => Refresh();
}
