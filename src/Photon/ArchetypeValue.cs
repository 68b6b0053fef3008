/// <summary>
/// A stored value that may be locked against changes.
/// </summary>
public class ArchetypeValue<T>
{
    public T Value;

    public bool Locked;

    public bool CanSet() => !Locked;
}
