using System.Collections.Generic;

/// <summary>
/// Whether objects may be activated right now: activation is blocked while anything holds a block.
/// </summary>
public class ActivatableObjectsSystem
{
    public static ActivatableObjectsSystem Instance = new ActivatableObjectsSystem();

    public readonly HashSet<object> Blockers = new HashSet<object>();

    public bool IsActivationBlocked()
    {
        return Blockers.Count > 0;
    }
}
