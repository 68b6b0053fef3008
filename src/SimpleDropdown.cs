/*
 * Extends the UI Toolkit dropdown so it can be driven by a pointer and by a navigator. OnAttach
 * makes it focusable and registers pointer-down and click callbacks. A click opens handling once,
 * hooks the popup's pointer-up and detach events, and switches the navigator to the dropdown lock
 * config. Closing by detach or cancel unhooks those callbacks and, after 100 ms, restores the
 * navigator's previous config. _dropdownOpen blocks a second open while the popup is up.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;


public class SimpleDropdown : DropdownField
{
    public System.Action<string> OnChoiceSelected;
    public bool _dropdownOpen = false;
    public NavigatorVE _dropdownNav = new NavigatorVE();

    public IVisualElementScheduledItem pointerUpWaitSchedule;

  
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnAttach(AttachToPanelEvent evt)
    {
        // if focused by controller
         focusable = true;
         RegisterCallback<PointerDownEvent>(OnDropdownPointerDown);
         RegisterCallback<ClickEvent>(_ => OnDropdownClicked());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDropdownPointerDown(PointerDownEvent evt)
    {
        if (evt.pointerId < PointerId.mousePointerId)
        {
            //do nothing for touch controls
        }
        else
        {
            //If mouse, allow controller control of dropdown
            // Input must happen on pointer down, but value will change on pointer up
            // So we need to ignore input until pointer up, then return control to controller

            focusable = false;   
            // WaitForPointerUp is scheduled 1 ms later, where it restores focusability and clears
            // this handle.
            pointerUpWaitSchedule = schedule.Execute(WaitForPointerUp).StartingIn(1);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDropdownClicked()
    {
        if (_dropdownOpen) return;

        _dropdownOpen = true;

        // Finds the popup by class in the whole panel tree, so the popup must already be present
        // when the click is handled.
        var dropdownBox = GetActiveDropdownElement();
        dropdownBox.RegisterCallback<DetachFromPanelEvent>(DropdownBoxDetached);
        dropdownBox.RegisterCallback<PointerUpEvent>(OnClickUp);
        _dropdownNav.SetNewConfig(NavigatorUIController.dropdownLockConfig);
        // Points the navigator at the first item element inside the popup.
        _dropdownNav.UpdatePerspective(dropdownBox.Q<VisualElement>(className: "unity-base-dropdown__item"));
        _dropdownNav.OnPressCancel += DropdownClosedViaCancel;

        //Reset dropdown settings
        _dropdownNav.resetOnNav = _dropdownNav.resetOnPressedA = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WaitForPointerUp()
    {
        focusable = true;
        pointerUpWaitSchedule = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DropdownBoxDetached(DetachFromPanelEvent evt)
    {
        DropdownClosed();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnClickUp(PointerUpEvent evt)
    {
        OnClickUp();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnClickUp()
    {
        //To allow dropdown to change value we must reset it to "manual" mode
        _dropdownNav.resetOnNav = _dropdownNav.resetOnPressedA = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DropdownClosedViaCancel(InputAction.CallbackContext callbackContext)
    {
        focusController.IgnoreEvent(new NavigationCancelEvent());
        DropdownClosed();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DropdownClosed()
    {
        _dropdownOpen = false;

        focusable = true; // Give control back to focusController

        var dropdownBox = GetActiveDropdownElement();
        dropdownBox.UnregisterCallback<PointerUpEvent>(OnClickUp);
        dropdownBox.UnregisterCallback<DetachFromPanelEvent>(DropdownBoxDetached);

        // Restoring the navigator is delayed by 100 ms, so the lock config stays active for that
        // span.
        schedule.Execute(PublishDelayedDropdownClosed).StartingIn(100);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PublishDelayedDropdownClosed()
    {
        // The cancel handler is removed here rather than in DropdownClosed, so it stays subscribed
        // until the config is reverted.
        _dropdownNav.OnPressCancel -= DropdownClosedViaCancel;
        _dropdownNav.RevertToPreviousConfig();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ChoiceSelected(ChangeEvent<string> evt) => OnChoiceSelected?.Invoke(evt.newValue);

    /// <summary>
    /// Searches the whole panel instead of this element's children, and returns null when no
    /// element has the class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public VisualElement GetActiveDropdownElement() => this.panel.visualTree.Q<VisualElement>(className: "unity-base-dropdown");
}
