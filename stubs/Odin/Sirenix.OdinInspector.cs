// Stand-in for Odin Inspector (Sirenix.OdinInspector): inert inspector attributes, dropdown items and the serialized engine bases.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    /// <summary>Where an object field's preview sits.</summary>
    public enum ObjectFieldAlignment
    {
        Left,
        Center,
        Right,
    }

    /// <summary>Button heights.</summary>
    public enum ButtonSizes
    {
        Small = 0,
        Medium = 22,
        Large = 31,
        Gigantic = 62,
    }

    /// <summary>Marks a field that must be assigned in the inspector; inert.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class RequiredAttribute : Attribute
    {
    }

    /// <summary>Hides the picker of a referenced object's type in the inspector; inert.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class HideReferenceObjectPickerAttribute : Attribute
    {
    }

    /// <summary>Shows a method as a button in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ButtonAttribute : Attribute
    {
        public string Name;
        public int ButtonHeight;

        public ButtonAttribute()
        {
        }

        public ButtonAttribute(string name)
        {
            Name = name;
        }

        public ButtonAttribute(ButtonSizes size)
        {
            ButtonHeight = (int)size;
        }

        public ButtonAttribute(int buttonSize)
        {
            ButtonHeight = buttonSize;
        }

        public ButtonAttribute(string name, ButtonSizes buttonSize)
        {
            Name = name;
            ButtonHeight = (int)buttonSize;
        }

        public ButtonAttribute(string name, int buttonSize)
        {
            Name = name;
            ButtonHeight = buttonSize;
        }
    }

    /// <summary>Shows a preview of an object field.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class PreviewFieldAttribute : Attribute
    {
        public float Height;
        public ObjectFieldAlignment Alignment;

        public PreviewFieldAttribute()
        {
        }

        public PreviewFieldAttribute(float height)
        {
            Height = height;
        }

        public PreviewFieldAttribute(float height, ObjectFieldAlignment alignment)
        {
            Height = height;
            Alignment = alignment;
        }

        public PreviewFieldAttribute(ObjectFieldAlignment alignment)
        {
            Alignment = alignment;
        }
    }

    /// <summary>Puts members in a foldout group.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class FoldoutGroupAttribute : Attribute
    {
        public string GroupName;
        public bool Expanded;
        public float Order;

        public FoldoutGroupAttribute(string groupName, float order = 0f)
        {
            GroupName = groupName;
            Order = order;
        }

        public FoldoutGroupAttribute(string groupName, bool expanded, float order = 0f)
        {
            GroupName = groupName;
            Expanded = expanded;
            Order = order;
        }
    }

    /// <summary>Shows a member under another label.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class LabelTextAttribute : Attribute
    {
        public string Text;
        public bool NicifyText;

        public LabelTextAttribute(string text)
        {
            Text = text;
        }

        public LabelTextAttribute(string text, bool nicifyText)
        {
            Text = text;
            NicifyText = nicifyText;
        }
    }

    /// <summary>Keeps an attribute off the elements of a list it is put on.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class DontApplyToListElementsAttribute : Attribute
    {
    }

    /// <summary>An item of a value dropdown.</summary>
    public interface IValueDropdownItem
    {
        string GetText();

        object GetValue();
    }

    /// <summary>A text and a value for a dropdown.</summary>
    public struct ValueDropdownItem : IValueDropdownItem
    {
        public string Text;
        public object Value;

        public ValueDropdownItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public override string ToString() => Text ?? (Value + string.Empty);

        public string GetText() => Text;

        public object GetValue() => Value;
    }

    /// <summary>A text and a typed value for a dropdown.</summary>
    public struct ValueDropdownItem<T> : IValueDropdownItem
    {
        public string Text;
        public T Value;

        public ValueDropdownItem(string text, T value)
        {
            Text = text;
            Value = value;
        }

        public override string ToString() => Text ?? (Value + string.Empty);

        public string GetText() => Text;

        public object GetValue() => Value;
    }

    /// <summary>A list of dropdown items, added by text and value or by value alone.</summary>
    public class ValueDropdownList<T> : List<ValueDropdownItem<T>>
    {
        public void Add(string text, T value)
        {
            Add(new ValueDropdownItem<T>(text, value));
        }

        public void Add(T value)
        {
            Add(new ValueDropdownItem<T>(value + string.Empty, value));
        }
    }

    /// <summary>A MonoBehaviour whose fields Odin serializes; here the engine's base.</summary>
    public abstract class SerializedMonoBehaviour : MonoBehaviour
    {
    }

    /// <summary>A ScriptableObject whose fields Odin serializes; here the engine's base.</summary>
    public abstract class SerializedScriptableObject : ScriptableObject
    {
    }
}
