/// <summary>
/// Base for a category of sector objects: it tests whether an object belongs and tries to register
/// or unregister it, reporting whether that worked.
/// </summary>
public abstract class SectorObjectCategory
{
    public abstract bool IsInCategory(object obj);
    public abstract bool TryRegister(object obj);
    public abstract bool TryUnregister(object obj);
}
