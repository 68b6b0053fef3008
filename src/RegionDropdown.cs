/*
 * Runs the Photon region picker. It fills a DropdownField with region names, shows or hides the
 * field as the network connects, and reconnects when a new region is chosen. Setup registers the
 * change handler and network event subscriptions, then fills the list through EvaluateRegion.
 * RegionSelected parses the chosen value as an index into the available regions, stores the
 * preference, disconnects and connects to that region, then closes the dropdown and raises
 * OnRegionSelected. DropdownClosed publishes a cursor event one frame later.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Network;
using SYSALIN.UI;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using UI.Core;

public partial class RegionDropdown : IDisposable
{

    [NonSerialized] public bool ShouldPopupNoRoom; //not actually serialized!!
    public DropdownField dropdown;
    public NavigatorVE _dropdownNav;
    /// <summary>
    /// Only ToggleDropdown writes this field, and only OnDropdownClicked calls ToggleDropdown.
    /// </summary>
    public bool _dropdownOpen;

    public Action OnRegionSelected;

    /// <summary>
    /// Registered in the trickle-down phase, so stopping here keeps the pointer-down event from
    /// reaching the dropdown's other handlers and its children.
    /// </summary>
    public void OnDropdownPointerDown(PointerDownEvent evt) => evt.StopImmediatePropagation(); //can stop this entire subcontext if context is zoomed out or whatever
    public void SetupPhotonControls(bool obj) => dropdown.SetEnabled(obj);
    /// <summary>
    /// Hides the field while the client is not connected. The game-server event shows it again.
    /// Connecting to master, or failing to connect, starts the coroutine that decides visibility.
    /// </summary>
    public void Setup()
    {
        dropdown.RegisterValueChangedCallback(RegionSelected);

        // Subscribe to network connections if we need to

        dropdown.SubscribeToEvent<Exception>(EventConstants.ONFAILEDTOCONNECTPUN, SubscribeToListUpdateOnFail);
        dropdown.SubscribeToEvent(EventConstants.ONCONNECTEDTOMASTER, SubscribeToListUpdate);

        dropdown.SubscribeToEvent(EventConstants.WEARECONNECTEDTOGAMESERVER, dropdown.SetVisible);

        if (PNetwork.ClientConnected == false)
        {
            dropdown.SetVisible(false);
        }

        dropdown.MyRegisterCallback<PointerDownEvent>(OnDropdownPointerDown, TrickleDown.TrickleDown);

        EvaluateRegion();

        dropdown.MyRegisterCallback<PointerUpEvent>(OnClickUp);
    }


    public void Refresh() => SetupPhotonControls(PNetwork.ClientConnected);

    public void ToggleDropdown(bool obj) => _dropdownOpen = obj;

    /// <summary>
    /// GetActiveDropdownElement throws if the field's layout differs from what it expects. If a
    /// previous choice is found, that control is focused through its grandparent's navigator. If
    /// none is found, nav stays default and the null-conditional calls do nothing.
    /// </summary>
    public void OnDropdownClicked()
    {
        Debug.LogWarning("10.8.25 we are 99% certain that PointerUpEvent opens the dropdown more than once somewhere and this variable detects and corrects it.");
        NavigatorVE nav = default;

        VisualElement dropdown = GetActiveDropdownElement();

        // Reset the state of the dropdown, searching for either the choice list (a new replacement for the old one in the template) or the popup window (used everywhere else)
        dropdown.Q<ListView>("unity-dropdown-item-list").RemoveFromClassList(StructureWidgetVE.VALUE_UNSELECTED);

        // Select the previously selected entry
        if (ApplyPreviouslySelectedRegion(dropdown, out var control))
        {
            nav = control.parent.parent.GetOrCreateNavigator();
            
            nav.PreselectedElementActive.Add(control);
            control.Focus();
        }

        ToggleDropdown(true);


        //Clicking on the dropdown opens a new child for UIToolkit to track
        //This is not inherently a bad thing, but the current system does not use this
        //logic to handle whether or not to display attention-to-detail
        nav?.EnsureFocusIsRelative();
        nav?.ActiveRequested();
        Language.SelectLanguageButton.JustStarted = true;
    }

    /// <summary>
    /// Clears the stored navigator and adds a pointer-up handler to each child of the dropdown
    /// element.
    /// </summary>
    public void DropdownBoxDetached(DetachFromPanelEvent evt)
    {
        _dropdownNav = default;

        VisualElement dropdown = GetActiveDropdownElement();//DropdownField
        foreach (VisualElement e in dropdown.Children())
        {
            e.RegisterCallback<PointerUpEvent>(OnClickUp);
        }

        HidePopup(preventMainMenu: false);
    }

    public void OnClickUp(PointerUpEvent evt) => OnClickUp();

    public void OnClickUp()
    {
    }


    /// <summary>
    /// Ignored unless a navigator is stored and it has a focused element.
    /// </summary>
    public void DropdownClosedViaCancel(InputAction.CallbackContext callbackContext)
    {
        if (_dropdownNav == default || _dropdownNav.GetFocusedElement() == null)
            return;

        DropdownClosed();
    }
    public void DropdownClosed()
    {
        dropdown.SetStatus(StructureWidgetVE.VALUE_UNSELECTED, "");
        PublishDelayedDropdownClosed();
    }

    /// <summary>
    /// The new value must be an index string. A non-numeric value skips the reconnect but still
    /// closes the dropdown and raises OnRegionSelected. For example, "2" selects
    /// AvailableRegionsList[2], and nothing reconnects if that equals the stored preference.
    /// </summary>
    public void RegionSelected(ChangeEvent<string> evt)
    {
        if (int.TryParse(evt.newValue, out int adjustedListIndex))
        {
            string nextRegion = PNetwork.AvailableRegionsList[adjustedListIndex];

            if (PlayerPrefs.GetString("RegionPreferenceOverride") != nextRegion)
            {
                // Disconnects first, then stores the preference and sets FixedRegion so that later
                // connections target the new region, then connects.
                PNetwork.Disconnect();
                PlayerPrefs.SetString("RegionPreferenceOverride", nextRegion);

                PhotonNetwork.PhotonServerSettings.AppSettings.FixedRegion = nextRegion;
                PhotonNetwork.ConnectToRegion(nextRegion);
            }
        }

        DropdownClosed();
        OnRegionSelected?.Invoke();
    }


    public void SubscribeToListUpdate()
    {
        // Runs the delayed validation as a named coroutine on the field, and its result sets the
        // field's visibility.
        dropdown.StartCoroutine("network",PNetwork.CheckDelayedValidation((_) => dropdown.SetVisible(_)));
    }

    public void SubscribeToListUpdateOnFail(Exception _) => SubscribeToListUpdate();

    public void EvaluateRegion()
    {
        List<string> regionStrings = GetRegionStrings();
        dropdown.BindingSetup(regionStrings);
    
        SelectLastSelectedIndex();
    }
    /// <summary>
    /// The blocked-region check compares against the formatted name, ping suffix included. An entry
    /// like "EU" therefore does not match "EU (Ping)".
    /// </summary>
    public List<string> GetRegionStrings()
    {
        List<string> regionStrings = new()
        {
        };

        List<string> builtList = new()
        {
        };

        foreach (Region item in PNetwork.AvailableRegions)
        {
            string regionStr = RegionString(item);

            if (SYSALIN.Game.DynamicGameSettings.BLOCKED_SERVER_REGIONS.Contains(regionStr) == false)
            {
                builtList.Add(regionStr);
            }
        }

        regionStrings.AddRange(builtList);
        return regionStrings;
    }

    public VisualElement GetActiveDropdownElement()
    {
        DropdownField search = this.dropdown;
        // Walks two named children of the field and throws if either one is missing.
        if (!search.TryChildOfName("unity-base-dropdown__container-outer", out VisualElement container) || !container.TryChildOfName("unity-base-dropdown", out VisualElement dropdown))
            throw new Exception("Check region selection DropdownField layout");
        return dropdown;
    }
    public void PublishDelayedDropdownClosed()
    {
        // Publishes the cursor-disable event one frame later rather than at once.
        CoroutineHelper.DelayedForFrames(() => MenuManager.Instance.PublishEvent(SYSALIN.UI.EventConstants.SHIP_UI_ENABLE_CURSOR, false), 1);
    }

    /// <summary>
    /// Takes the text between the first '/' and the last '-', or up to the end of the code when
    /// that dash does not come after the slash. For example, "x/us-1" gives "US", and "eu", with
    /// neither character, gives "EU". The ping suffix is added when the best-region summary
    /// contains that text.
    /// </summary>
    public string RegionString(Region region)
    {
        int firstDot = region.Code.IndexOf('/');
        int lastDot = region.Code.LastIndexOf('-');
        if (lastDot <= firstDot)
            lastDot = region.Code.Length;

        string adjusted = region.Code.Substring(firstDot + 1, lastDot - (firstDot + 1));
        string ping = PNetwork.BestRegionSummary.Contains(adjusted) ? " (Ping)" : "";
        return $"{adjusted.ToUpper()}{ping}";
    }

    /// <summary>
    /// Visibility and enabled state always change together here.
    /// </summary>
    public void VisibilityToggle(bool visibility)
    {
        dropdown.SetVisible(visibility);
        dropdown.SetEnabled(visibility);
    }

    public void Dispose()
    {
    }
}
