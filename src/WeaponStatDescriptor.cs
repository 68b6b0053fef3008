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
    /// Abstract getter, so each subclass decides where its base list comes from.
    /// </summary>
    public abstract List<StatBase> BaseStats { get; }
}
