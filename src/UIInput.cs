using UnityEngine.Events;

/// <summary>
/// Mouse buttons as the terminals' screens read them: a click of the first or second button and
/// a double click within DoubleClickTime seconds. The input code raises the events.
/// </summary>
public static partial class UIInput
{
    /// <summary>
    /// The longest gap between two clicks that counts as a double click; 0 turns double clicks
    /// off.
    /// </summary>
    public static float DoubleClickTime;

    public static readonly UnityEvent ClickedButtonOne = new UnityEvent();
    public static readonly UnityEvent ClickedButtonTwo = new UnityEvent();
    public static readonly UnityEvent DoubleClicked = new UnityEvent();

    private static float lastClickTime = float.NegativeInfinity;

    /// <summary>
    /// Tells of a click of the first button at the time; a second click soon enough after the
    /// last one is also a double click.
    /// </summary>
    public static void ClickButtonOne(float time)
    {
        ClickedButtonOne.Invoke();
        if (DoubleClickTime > 0f && time - lastClickTime <= DoubleClickTime)
        {
            DoubleClicked.Invoke();
            lastClickTime = float.NegativeInfinity;
        }
        else
        {
            lastClickTime = time;
        }
    }

    public static void ClickButtonTwo()
    {
        ClickedButtonTwo.Invoke();
    }
}
