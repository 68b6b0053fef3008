using UnityEngine.UIElements;

public partial class SaveGameUIController
{
    /// <summary>
    /// Stops the element's blink schedule, if it has one, and forgets it.
    /// </summary>
    public void StopBlinking(VisualElement element)
    {
        if (element != null && blinkingElements.TryGetValue(element, out var blink))
        {
            blink?.Pause();
            blinkingElements.Remove(element);
        }
    }
}
