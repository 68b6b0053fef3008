/*
 * Toggles two USS classes on a button so that stylesheets can mark it as selected or as being
 * viewed.
 */
using UI.Core;
using UnityEngine.UIElements;

public static class ButtonExtensions
{
    public const string BUTTON_SELECTED = "metem-button-selected",
                        BUTTON_VIEWING = "metem-button-viewing"; 
    
    public static void SetSelected(this Button button, bool state) => button.EnableInClassList(BUTTON_SELECTED, state);
    public static void SetViewing(this Button button, bool state) => button.EnableInClassList(BUTTON_VIEWING, state);
}
