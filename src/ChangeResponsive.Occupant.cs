using System;

public abstract partial class ChangeResponsive<T>
{
    /// <summary>
    /// The space occupant whose property this value is, when it was created for one.
    /// </summary>
    [NonSerialized]
    public SYSALIN.Space.OrbitObject Occupant;
}
