using Gameplay.CompositeWeapons;
using UnityEngine;

public partial class StatMod
{
    /// <summary>
    /// The icon of the socketed item (a carryable mod) that applies this modifier; false when the
    /// modifier comes from anything else or the mod has no icon.
    /// </summary>
    public bool TryGetSocketedItemIcon(out Sprite icon)
    {
        icon = modSource is CarryableMod mod ? mod.ItemIcon : null;
        return icon != null;
    }
}
