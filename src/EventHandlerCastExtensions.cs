using UnityEngine.UIElements;

/// <summary>
/// An event's target or current target read as the element type the handler expects.
/// </summary>
public static class EventHandlerCastExtensions
{
    /// <summary>
    /// The handler as a T, or null when it is something else.
    /// </summary>
    public static T As<T>(this IEventHandler handler) where T : class
    {
        return handler as T;
    }
}
