using System;

public abstract partial class ChangeResponsive<T>
{
    /// <summary>
    /// The current value; setting it goes through Set, so the change conditions and reactions
    /// apply.
    /// </summary>
    public T value
    {
        get => currentValue;
        set => Set(value);
    }

    /// <summary>
    /// The reactions to changes, as one delegate (null while there are none).
    /// </summary>
    public Action<T> ChangeSub => OnChange;

    public void Subscribe(Action<T> reaction) => OnChange += reaction;

    public void Unread(Action<T> reaction) => OnChange -= reaction;

    /// <summary>
    /// Subscribes the reaction and runs it once at once with the current value, so the
    /// subscriber starts in sync.
    /// </summary>
    public void Bind(Action<T> reaction)
    {
        Subscribe(reaction);
        reaction?.Invoke(currentValue);
    }
}
