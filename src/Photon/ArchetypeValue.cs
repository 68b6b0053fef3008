/// <summary>
/// A stored value that may be locked against changes.
/// </summary>
public class ArchetypeValue<T>
{
    public T Value;

    public bool Locked;

    public bool CanSet() => !Locked;

    /// <summary>
    /// Sets the value even when it is locked; with unlock the lock is lifted as well.
    /// </summary>
    public void ForceSetTo(T value, bool unlock)
    {
        Value = value;
        if (unlock)
        {
            Locked = false;
        }
    }
}
