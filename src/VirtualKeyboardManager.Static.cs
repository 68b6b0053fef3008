using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;

public partial class VirtualKeyboardManager
{
    /// <summary>
    /// Raised with the text when the virtual keyboard's enter key is pressed.
    /// </summary>
    public static event Action<string> OnEnterPressed;

    /// <summary>
    /// Raised with the text when the virtual keyboard is hidden.
    /// </summary>
    public static event Action<string> OnHidePressed;

    public static bool RealKeyboardActive { get; private set; }

    public static VirtualKeyboardText.TextType ActiveTextType { get; private set; }

    public static readonly List<ValueDropdownItem<string>> Suggestions = new List<ValueDropdownItem<string>>();

    /// <summary>
    /// Lets the physical keyboard type into the focused field, or stops it.
    /// </summary>
    public static void ToggleRealKeyboard(bool active)
    {
        RealKeyboardActive = active;
    }

    /// <summary>
    /// Shows the virtual keyboard with the text, title and suggestions, or hides it (reporting the
    /// text typed).
    /// </summary>
    public static void ToggleVirtualKeyboard(bool show, string text = "", string title = "", VirtualKeyboardText.TextType type = VirtualKeyboardText.TextType.Default, List<ValueDropdownItem<string>> lobbyNames = null)
    {
        VirtualKeyboardManager keyboard = Instance;
        if (show)
        {
            keyboard.IsOpen = true;
            keyboard.Text = text ?? string.Empty;
            ActiveTextType = type;
            Suggestions.Clear();
            if (lobbyNames != null)
                Suggestions.AddRange(lobbyNames);
            return;
        }

        if (!keyboard.IsOpen)
            return;

        keyboard.IsOpen = false;
        Suggestions.Clear();
        OnHidePressed?.Invoke(keyboard.Text);
    }

    /// <summary>
    /// The virtual keyboard's enter key: the text typed is handed on.
    /// </summary>
    public static void PressEnter()
    {
        OnEnterPressed?.Invoke(Instance.Text);
    }
}

/// <summary>
/// What a virtual keyboard text is for.
/// </summary>
public static class VirtualKeyboardText
{
    public enum TextType
    {
        Default,
        LobbyName
    }
}
