using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The player's data menus: the hold-to-skip input of their reward screens, and the localization
/// of the player's UI.
/// </summary>
public class UserDataMenuController : MonoBehaviour
{
    public InputActionReference HoldToSkip;

    public void Awake()
    {
        PlayerGameManager.playerDataMenuController = this;
    }

    /// <summary>
    /// The localization provider of the player's UI: the one in the scene, null when there is none.
    /// </summary>
    public static ILocalizationProvider GetCurrentPlayerLocalizationProvider()
    {
        return FindObjectOfType<UILocalizationProvider>();
    }
}
