using UnityEngine;

/// <summary>
/// The menus as a group: whether the game has the cursor (hidden and locked) or the menus do.
/// </summary>
public class MenuGroup : MonoBehaviour
{
    public static MenuGroup Instance => MonoSingleton<MenuGroup>.Instance;

    /// <summary>
    /// Set while the game holds the cursor; cleared while a menu or popup needs it.
    /// </summary>
    public bool _forceDisableCursor;

    public bool CursorEnabled => !_forceDisableCursor;

    public void UpdateCursorLockState()
    {
        Cursor.lockState = CursorEnabled ? CursorLockMode.None : CursorLockMode.Locked;
    }

    public void UpdateCursorVisible()
    {
        Cursor.visible = CursorEnabled;
    }
}
