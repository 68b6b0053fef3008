using System;
using System.Collections.Generic;
using SYSALIN.Input;
using UnityEngine;

/// <summary>
/// One input action map asset per map type, made on first request and handed back after.
/// </summary>
public static class InputActionReferenceCache
{
    public static readonly Dictionary<Type, InputActionReferences> References = new Dictionary<Type, InputActionReferences>();

    public static InputActionReferences GetReference<T>() where T : InputActionReferences
    {
        if (!References.TryGetValue(typeof(T), out var reference) || reference == null)
        {
            reference = ScriptableObject.CreateInstance<T>();
            References[typeof(T)] = reference;
        }
        return reference;
    }
}
