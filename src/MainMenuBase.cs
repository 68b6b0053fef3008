/*
 * Unity component that finds the MainMenu among its parent objects and caches it for later calls.
 */
using UnityEngine;

public class MainMenuBase : MonoBehaviour
{
    public MainMenu _mainMenu;
    /// <summary>
    /// Searches the parents only while the cache is null, so a failed lookup is retried on the next
    /// call.
    /// </summary>
    public MainMenu GetMainMenu() { if (_mainMenu == null) _mainMenu = GetComponentInParent<MainMenu>(); return _mainMenu; }
}
