// Stand-in for the Unity engine's serializer (UnityEngine): a new script or asset has its serialized fields of plain
// serializable classes, arrays and lists filled with empty values, as the engine does when it creates the object.
// Arrays and lists are filled only when the engine serializes their elements (a RaycastHit[] stays null);
// Odin's serialized bases and [SerializeReference] fields serialize them whatever their elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Fills the null serialized fields of a newly created object, as the engine's serializer does.</summary>
    internal static class SerializedFields
    {
        private const int MaxDepth = 7;

        /// <summary>The engine's own value types and classes that it serializes, as fields and as elements.</summary>
        private static readonly HashSet<Type> BuiltIn = new HashSet<Type>
        {
            typeof(Vector2), typeof(Vector3), typeof(Vector4), typeof(Vector2Int), typeof(Vector3Int), typeof(Quaternion),
            typeof(Matrix4x4), typeof(Color), typeof(Color32), typeof(Rect), typeof(RectInt), typeof(Bounds), typeof(BoundsInt),
            typeof(LayerMask), typeof(AnimationCurve), typeof(Gradient), typeof(RectOffset), typeof(GUIStyle), typeof(Hash128),
        };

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
            bool odin = false;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                odin |= type.Namespace != null && type.Namespace.StartsWith("Sirenix", StringComparison.Ordinal);
            }
            for (Type type = target.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field) || field.GetValue(target) != null)
                    {
                        continue;
                    }
                    object value = NewValue(field.FieldType, odin || field.IsDefined(typeof(SerializeReference), false));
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

        private static object NewValue(Type type, bool anyElements)
        {
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                return anyElements || IsSerializedElement(type.GetElementType()) ? Array.CreateInstance(type.GetElementType(), 0) : null;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return anyElements || IsSerializedElement(type.GetGenericArguments()[0]) ? Activator.CreateInstance(type) : null;
            }
            if (!type.IsClass || type.IsAbstract || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || typeof(Delegate).IsAssignableFrom(type) || !type.IsDefined(typeof(SerializableAttribute), false)
                || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            return Activator.CreateInstance(type, true);
        }

        /// <summary>
        /// Whether the engine serializes an array or list of this element type: primitives, strings, enums, object
        /// references, its built-in types and [Serializable] types of the game and its libraries; no nested arrays or lists.
        /// </summary>
        private static bool IsSerializedElement(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || BuiltIn.Contains(type))
            {
                return true;
            }
            if (type.IsArray || type.IsInterface || type.IsAbstract || typeof(Delegate).IsAssignableFrom(type)
                || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                return false;
            }
            return type.IsDefined(typeof(SerializableAttribute), false) && (type.Namespace == null || !type.Namespace.StartsWith("System", StringComparison.Ordinal));
        }
    }
}
