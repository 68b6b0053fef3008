using System;
using SYSALIN.Game.Missions;
using SYSALIN.Utils;

/// <summary>
/// The sounds of the menu stack: a screen opening and a screen closing.
/// </summary>
public static class MenuSoundHandler
{
    public const string MenuScreenOpenedSound = "MENU_SCREEN_OPENED";
    public const string MenuScreenClosedSound = "MENU_SCREEN_CLOSED";

    public static Action OnMenuScreenOpened = () => SDOSingleton<SoundManager>.TryPlaySound(MenuScreenOpenedSound);

    public static Action OnMenuScreenClosed = () => SDOSingleton<SoundManager>.TryPlaySound(MenuScreenClosedSound);
}
