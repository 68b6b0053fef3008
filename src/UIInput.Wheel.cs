using UnityEngine.Events;

public static partial class UIInput
{
    /// <summary>
    /// Raised with the scroll wheel's movement.
    /// </summary>
    public static readonly UnityEvent<float> MoveWheelScroll = new UnityEvent<float>();

    /// <summary>
    /// Tells of a move of the scroll wheel; no movement raises nothing.
    /// </summary>
    public static void ScrollWheel(float delta)
    {
        if (delta != 0f)
        {
            MoveWheelScroll.Invoke(delta);
        }
    }
}
