using UnityEngine.InputSystem;

/// <summary>
/// A UI screen that handles entering, leaving and next or previous input.
/// </summary>
public interface NavigatableUI
{
    void OnEnterUI();
    void OnLeaveUI();
    /// <summary>
    /// The callback context is not used; the parameter only matches the input callback.
    /// </summary>
    void OnNext(InputAction.CallbackContext _);
    void OnPrev(InputAction.CallbackContext _);

    /// <summary>
    /// Whether the screen takes navigation input; the screens are components, whose enabled flag
    /// this is.
    /// </summary>
    bool enabled { get; set; }
}
