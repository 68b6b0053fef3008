using Client.Player;
using UI.Core;
using UI.Settings;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Manage data submitted when user is attempted to create a room
/// </summary>
[System.Serializable]
public partial class MatchmakingRoomSetup
{
    public bool TextFieldFocused;

    public TextField roomNameInput;
    public SliderInt playerLimitInput;
    public BooleanSettingsEntryVE privacySettingsVE;
    public SliderIntSettingEntryVE playerLimitVE;
    public InputBlockManipuator inputBlockManipulator;

    /// <summary>
    /// New selected value, update player limit input field
    /// </summary>
    /// <param name="val"></param>
    public void PlayerLimitChanged(int val) => playerLimitInput.value = val;

    /// <summary>
    /// Roomname just has focus
    /// </summary>
    /// <param name="evt"></param>
    public void RoomNameTextFocus(FocusInEvent evt) => VirtualKeyboardManager.Instance.focus(OnVirtualKeyboardTextInputted, OnTerminalActiveStateChanged, roomNameInput.value);


    /// <summary>
    /// New value changed, update Room name input controller
    /// </summary>
    /// <param name="val"></param>
    public void PrivateToggled(int val) => roomNameInput.value = val == 0 ? roomNameInput.value : "Private Lobby";

    /// <summary>
    /// Room name has lost focus, update Room name input controller
    /// </summary>
    /// <param name="e"></param>
    public void RoomNameChanged(FocusOutEvent e) => roomNameInput.value = roomNameInput.text;

    #region Keyboard control

    /// <summary>
    /// State changed, maybe the user closed the virtual keyboard by pressing enter
    /// </summary>
    /// <param name="state"></param>
    public void OnTerminalActiveStateChanged(bool state) { TextFieldFocused = state; }

    /// <summary>
    /// The user typed a character using the virtual keyboard
    /// </summary>
    /// <param name="keyboardInput"></param>
    public void OnVirtualKeyboardTextInputted(string keyboardInput) => roomNameInput.value = keyboardInput;

    #endregion

    #region Setting world up

    /// <summary>
    /// Open the terminal and block user input
    /// </summary>
    public void EnableDisableFields() => inputBlockManipulator.BlockUntilClosed(() => TextFieldFocused // Show virtual keyboard and focus to the input field
                                                                                     ? VirtualKeyboardManager.Instance.focus(OnVirtualKeyboardTextInputted, OnTerminalActiveStateChanged, roomNameInput.value)
                                                                                     : VirtualKeyboardManager.Instance.bendDisappear());

    #endregion
}
