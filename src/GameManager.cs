using System.Collections;
using ToolClasses;
using UnityEngine.Events;

/// <summary>
/// Runs the game's front end: initialises once, then shows the main menu and tells listeners
/// when the main menu is entered.
/// </summary>
public partial class GameManager : Singleton<GameManager>
{
    public static GameManager Singleton => Instance;

    public UnityEvent OnMainMenuEnter = new UnityEvent();

    public bool IsInitialized { get; private set; }
    public bool IsInMainMenu { get; private set; }

    public IEnumerator Initialize()
    {
        if (IsInitialized) yield break;
        yield return null;
        IsInitialized = true;
    }

    public void ShowMainMenu()
    {
        IsInMainMenu = true;
        OnMainMenuEnter.Invoke();
    }
}
