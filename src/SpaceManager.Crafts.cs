using System;
using System.Collections.Generic;
using SYSALIN.Space;

public partial class SpaceManager
{
    /// <summary>
    /// The spacecraft that exist now, in the order they woke.
    /// </summary>
    public readonly List<SpaceCraft> _crafts = new List<SpaceCraft>();

    /// <summary>
    /// Raised with each spacecraft as it wakes; a listener may hand back what it made for the
    /// craft (a marker), which the manager does not use.
    /// </summary>
    public event Func<SpaceCraft, object> SpaceCraftCreated;

    public event Action<SpaceCraft> spaceCraftRemoved;

    public void AddCraft(SpaceCraft craft)
    {
        if (_crafts.Contains(craft))
            return;

        _crafts.Add(craft);
        SpaceCraftCreated?.Invoke(craft);
    }

    public void RemoveCraft(SpaceCraft craft)
    {
        if (_crafts.Remove(craft))
            spaceCraftRemoved?.Invoke(craft);
    }
}
