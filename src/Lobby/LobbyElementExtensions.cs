using System.Collections.Generic;
using UnityEngine.UIElements;

/// <summary>
/// Lobby element helpers: toggled buttons, their sounds, and projection cosmetic classes.
/// </summary>
public static class LobbyElementExtensions
{
    public const string TOGGLED_STYLE = "toggled";
    public const string PROJECTION_PREFIX = "projection-";
    public const string SFX_SELECTABLE_STYLE = "sfx-selectable";
    public const string SFX_INTERACTABLE_STYLE = "sfx-interactable";

    public static void Toggle(this VisualElement element, bool on) => element?.EnableInClassList(TOGGLED_STYLE, on);

    /// <summary>
    /// Sets which menu sounds the button plays: on selection, on use.
    /// </summary>
    public static void ConfigButtonSfx(this Button button, bool selectable, bool interactable)
    {
        button?.EnableInClassList(SFX_SELECTABLE_STYLE, selectable);
        button?.EnableInClassList(SFX_INTERACTABLE_STYLE, interactable);
    }

    /// <summary>
    /// Takes off the classes a player's projection cosmetic put on the element.
    /// </summary>
    public static void RemoveProjectionCosmetics(this VisualElement element)
    {
        if (element == null)
            return;

        var toRemove = new List<string>();
        foreach (string className in element.GetClasses())
        {
            if (className.StartsWith(PROJECTION_PREFIX))
                toRemove.Add(className);
        }
        foreach (string className in toRemove)
            element.RemoveFromClassList(className);
        element.style.unityBackgroundImageTintColor = StyleKeyword.Null;
    }
}
