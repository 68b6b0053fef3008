/*
 * A stat: an int type picked with StatTypeField, and its ModifiablePrimitive data kept by
 * SerializeReference, so subclasses of the data serialize with their own fields.
 */
using Gameplay.Utilities;
using Sirenix.OdinInspector;
using System;
using UnityEngine;

[Serializable]
public class StatBase
{
    [StatTypeField]
    public int Type;
    [SerializeReference]
    public ModifiablePrimitive Data;

    public StatBase()
    {
    }

    public StatBase(int type, ModifiablePrimitive data)
    {
        Type = type;
        Data = data;
    }
}
