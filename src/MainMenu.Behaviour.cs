using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
using Button = UnityEngine.UIElements.Button;

public partial class MainMenu : MonoBehaviour
{
    public const string FlipTextClass = "flip-text";
    public const string FlipTextInClass = "flip-text--in";

    /// <summary>
    /// Milliseconds between two buttons flipping in.
    /// </summary>
    public const long FlipTextStaggerMs = 60;

    /// <summary>
    /// The popups opened, oldest first.
    /// </summary>
    public static readonly List<PopupName> OpenPopups = new List<PopupName>();

    public static event Action<PopupName> OnPopupOpened;

    /// <summary>
    /// The local player; null before one exists.
    /// </summary>
    public SYSALIN.Game.Player.LocalPlayer LocalPlayer => SYSALIN.Game.Player.LocalPlayer.Instance;

    public static void OpenPopup(PopupName popup)
    {
        if (!OpenPopups.Contains(popup))
            OpenPopups.Add(popup);
        OnPopupOpened?.Invoke(popup);
    }

    /// <summary>
    /// Flips the menu's button texts in one after another.
    /// </summary>
    public void SetupFlipTextAnimation()
    {
        if (_mainmenuRoot == null)
            return;

        List<Button> buttons = _mainmenuRoot.Query<Button>().ToList();
        for (int i = 0; i < buttons.Count; i++)
        {
            Button button = buttons[i];
            button.AddToClassList(FlipTextClass);
            button.RemoveFromClassList(FlipTextInClass);
            button.schedule.Execute(() => button.AddToClassList(FlipTextInClass)).StartingIn(i * FlipTextStaggerMs);
        }
    }
}
