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
    public T RetrieveAttribute()
    {
        if (Component == null || string.IsNullOrWhiteSpace(Member))
        {
            return null;
        }

        var type = Component.GetType();
        var field = type.GetField(Member, BindingFlags.Instance | BindingFlags.Public);
        return field?.GetValue(Component) as T;
    }
}
