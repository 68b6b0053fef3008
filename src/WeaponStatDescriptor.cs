using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Subclasses supply their own base stats. The shared StatModifiers are then applied on top of
/// them.
/// </summary>
public abstract class WeaponStatDescriptor : ScriptableObject
{
    public List<StatMod> StatModifiers;
    /// <summary>
    /// A new empty list on each read; each subclass adds its own base stats to it.
    /// </summary>
    public virtual List<StatBase> BaseStats => new List<StatBase>();
}
