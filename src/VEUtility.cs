/*
 * Clears a VisualElement's inline background image by setting it to the Null keyword, so the value
 * falls back to the stylesheets.
 */
using UnityEngine;
using UnityEngine.UIElements;

public static class VEUtility
{
    public static void ClearBackgroundSprite(VisualElement ve) => ve.style.backgroundImage = StyleKeyword.Null;
}
