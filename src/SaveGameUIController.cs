/*
 * Shows the save indicator. Start finds the "save-game" element and subscribes to
 * SaveService.OnGameSaving, whose handler stops that element blinking. HideSaveIconDelayed clears
 * the blink states two seconds after it is started. OnDestroy unsubscribes and empties
 * blinkingElements, which maps each blinking element to its scheduled item.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UIElements;

public partial class SaveGameUIController : MonoBehaviour
{
    public UIDocument Doc;
    public VisualElement saveGameVE;
    public readonly System.Collections.Generic.Dictionary<VisualElement, IVisualElementScheduledItem> blinkingElements = new System.Collections.Generic.Dictionary<VisualElement, IVisualElementScheduledItem>();

    public void Start()
    {
        var root = Doc.rootVisualElement;

        saveGameVE = root.Q("save-game");

        SaveService.OnGameSaving += OnGameSaving;
    }

    public void OnDestroy()
    {
        SaveService.OnGameSaving -= OnGameSaving;

        blinkingElements.Clear();
    }

    public void OnGameSaving()
    {
        StopBlinking(saveGameVE);
    }

    public IEnumerator HideSaveIconDelayed()
    {
        yield return new WaitForSeconds(2.0f);

        // Removes all three blink states in one call, so the icon is hidden whatever stage the
        // blink had reached.
        saveGameVE.RemoveStates("start-blink", "does-blink", "full-blink");
    }
}
