using System;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;

/// <summary>
/// A navigator's settings can be swapped for a while (a dropdown popup locks navigation to itself)
/// and put back afterwards; the cancel press is handed to whoever listens meanwhile.
/// </summary>
public partial class NavigatorVE
{
    /// <summary>
    /// The settings that decide how a navigator moves.
    /// </summary>
    [Serializable]
    public class NavigatorConfig
    {
        public NavigationModes NavigationMode;
        public ControlModes ControlMode;
        public bool ClickOnMove;
        public bool WrapBack;
        public bool ForgetLastFocus;
        public bool InverseMove;
        public bool AnyPickingMode;
        public bool SkipValidity;

        public static NavigatorConfig From(NavigatorVE navigator) => new NavigatorConfig
        {
            NavigationMode = navigator.NavigationMode,
            ControlMode = navigator.ControlMode,
            ClickOnMove = navigator.ClickOnMove,
            WrapBack = navigator.WrapBack,
            ForgetLastFocus = navigator.ForgetLastFocus,
            InverseMove = navigator.InverseMove,
            AnyPickingMode = navigator.AnyPickingMode,
            SkipValidity = navigator.SkipValidity,
        };

        public void ApplyTo(NavigatorVE navigator)
        {
            navigator.NavigationMode = NavigationMode;
            navigator.ControlMode = ControlMode;
            navigator.ClickOnMove = ClickOnMove;
            navigator.WrapBack = WrapBack;
            navigator.ForgetLastFocus = ForgetLastFocus;
            navigator.InverseMove = InverseMove;
            navigator.AnyPickingMode = AnyPickingMode;
            navigator.SkipValidity = SkipValidity;
        }
    }

    /// <summary>
    /// Whether moving, or pressing the confirm button, puts the focus back on the first element.
    /// </summary>
    public bool resetOnNav;
    public bool resetOnPressedA;

    public readonly Stack<NavigatorConfig> _previousConfigs = new Stack<NavigatorConfig>();

    /// <summary>
    /// Raised when cancel is pressed while this navigator leads.
    /// </summary>
    public event Action<InputAction.CallbackContext> OnPressCancel;

    /// <summary>
    /// Keeps the current settings to come back to and takes the given ones.
    /// </summary>
    public void SetNewConfig(NavigatorConfig config)
    {
        if (config == null)
            return;
        _previousConfigs.Push(NavigatorConfig.From(this));
        config.ApplyTo(this);
    }

    /// <summary>
    /// Puts back the settings kept by the last SetNewConfig.
    /// </summary>
    public void RevertToPreviousConfig()
    {
        if (_previousConfigs.Count > 0)
            _previousConfigs.Pop().ApplyTo(this);
    }

    /// <summary>
    /// Moves the navigator's point of view onto the given element, which takes the focus.
    /// </summary>
    public void UpdatePerspective(VisualElement element)
    {
        if (element != null)
            TryFocusElement(element);
    }

    public void PressCancel(InputAction.CallbackContext context)
    {
        OnPressCancel?.Invoke(context);
    }
}
