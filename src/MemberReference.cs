/*
 * Refers by name to a public instance field on a chosen MonoBehaviour and reads it by reflection.
 * MemberReference<T> caches the first non-null value it reads, or one given through its
 * constructor or SilentSet. Value returns that cache afterwards, so later changes to the field are
 * not seen through it. RetrieveAttribute always reads the field anew.
 */
using System;
using System.Reflection;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Sirenix.Utilities;
using UnityEngine;

[Serializable]
public class MemberReference
{
    public string Member;

    public UnityEngine.MonoBehaviour Component;

    public bool IsAssigned()
    {
        if (Component == null || string.IsNullOrWhiteSpace(Member))
        {
            return false;
        }

        var type = Component.GetType();
        // Only public instance fields count; a property or a private field leaves the reference
        // unassigned.
        var field = type.GetField(Member, BindingFlags.Instance | BindingFlags.Public);
        if (field == null) return false;
        return true;
    }
}

/// <summary>
/// Allows members access to a registered reference. 
/// </summary>
[Serializable]
public class MemberReference<T> : MemberReference where T : class
{
    /// <summary>
    /// The referenced object once found or set; not saved.
    /// </summary>
    [NonSerialized]
    private T cached;

    public MemberReference()
    {
    }

    public MemberReference(T value)
    {
        cached = value;
    }

    /// <summary>
    /// True whenever a value is cached, even with no component or member name set.
    /// </summary>
    public bool isAssigned => cached != null || IsAssigned();

    /// <summary>
    /// Reading this fills the cache as a side effect.
    /// </summary>
    public bool isValid => Value != null;

    /// <summary>
    /// The referenced object: the one set by SilentSet, else the component's field.
    /// </summary>
    public T Value => cached ??= RetrieveAttribute();

    /// <summary>
    /// Adding or removing a reaction here reaches the referenced value's change reactions.
    /// </summary>
    public MemberReferenceChangeHook OnValueChange
    {
        get => new MemberReferenceChangeHook(Value);
        set { }
    }

    /// <summary>
    /// Points the reference at value without raising any change; with setBack the component's
    /// field takes it too.
    /// </summary>
    public void SilentSet(T value, bool setBack = true)
    {
        cached = value;
        if (!setBack || Component == null || string.IsNullOrWhiteSpace(Member))
        {
            return;
        }

        var field = Component.GetType().GetField(Member, BindingFlags.Instance | BindingFlags.Public);
        // The field is written only if it can hold a T; otherwise only the cache changes.
        if (field != null && field.FieldType.IsAssignableFrom(typeof(T)))
        {
            field.SetValue(Component, value);
        }
    }

    /// <summary>
    /// The referenced object itself.
    /// </summary>
    public T Ref() => Value;

    public static implicit operator T(MemberReference<T> reference) => reference?.Value;

    public T RetrieveAttribute()
    {
        if (Component == null || string.IsNullOrWhiteSpace(Member))
        {
            return null;
        }

        var type = Component.GetType();
        var field = type.GetField(Member, BindingFlags.Instance | BindingFlags.Public);
        // A missing field, or a field value that is not a T, gives null.
        return field?.GetValue(Component) as T;
    }
}
