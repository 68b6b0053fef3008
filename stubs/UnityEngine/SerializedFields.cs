// Stand-in for the Unity engine's serializer (UnityEngine): a new script or asset has its serialized fields of plain
// serializable classes, arrays and lists filled with empty values, as the engine does when it creates the object.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Fills the null serialized fields of a newly created object, as the engine's serializer does.</summary>
    internal static class SerializedFields
    {
        private const int MaxDepth = 7;

        internal static void Fill(object target)
        {
            Fill(target, 0);
        }

        private static void Fill(object target, int depth)
        {
            if (target == null || depth >= MaxDepth)
            {
                return;
            }
            for (Type type = target.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field) || field.GetValue(target) != null)
                    {
                        continue;
                    }
                    object value = NewValue(field.FieldType);
                    if (value == null)
                    {
                        continue;
                    }
                    field.SetValue(target, value);
                    if (!(value is IList))
                    {
                        Fill(value, depth + 1);
                    }
                }
            }
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
        }

        private static object NewValue(Type type)
        {
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
            {
                return Activator.CreateInstance(type);
            }
            if (!type.IsClass || type.IsAbstract || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || typeof(Delegate).IsAssignableFrom(type) || !type.IsDefined(typeof(SerializableAttribute), false)
                || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            return Activator.CreateInstance(type, true);
        }
    }
}
