using System;

/// <summary>
/// The on-screen keyboard used where a controller has no real keyboard: it holds the text being
/// typed and tells the focused field each input and when it opens or closes.
/// </summary>
public partial class VirtualKeyboardManager
{
    public static VirtualKeyboardManager _instance;
    public static VirtualKeyboardManager Instance => _instance ??= new VirtualKeyboardManager();

    public bool IsOpen;
    public string Text = "";
    public Action<string> _onTextInputted;
    public Action<bool> _onActiveStateChanged;

    /// <summary>
    /// Opens the keyboard on the given text; returns whether it is open.
    /// </summary>
    public bool focus(Action<string> onTextInputted, Action<bool> onActiveStateChanged, string text)
    {
        _onTextInputted = onTextInputted;
        _onActiveStateChanged = onActiveStateChanged;
        Text = text ?? "";
        IsOpen = true;
        _onActiveStateChanged?.Invoke(true);
        return IsOpen;
    }

    /// <summary>
    /// Types into the open keyboard; the focused field hears the whole text.
    /// </summary>
    public void Input(string text)
    {
        if (!IsOpen)
            return;
        Text = text ?? "";
        _onTextInputted?.Invoke(Text);
    }

    /// <summary>
    /// Closes the keyboard; returns whether it is open (false).
    /// </summary>
    public bool bendDisappear()
    {
        if (IsOpen)
        {
            IsOpen = false;
            _onActiveStateChanged?.Invoke(false);
        }
        return IsOpen;
    }
}
