// Stand-in for the Unity engine (UnityEngine.Object.Instantiate): copies objects and hierarchies field by field, as the engine's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    /// <summary>Instantiate's copier: serialized fields of scripts (deeply), all fields of engine types; references inside the copied hierarchy point to the copies.</summary>
    internal static class Cloner
    {
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private sealed class RefComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return RuntimeHelpers.GetHashCode(obj); }
        }

        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(new RefComparer());
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if ((object)srcGo == null)
            {
                Object copy = CreateInstance(original.GetType());
                copy.name = original.name + "(Clone)";
                map[original] = copy;
                CopyFields(original, copy, map);
                if (copy is ScriptableObject so)
                {
                    so.EngineAwake();
                }
                return copy;
            }

            List<KeyValuePair<Object, Object>> pairs = new List<KeyValuePair<Object, Object>>();
            GameObject root = CloneTree(srcGo, map, pairs);
            root.m_Name = srcGo.m_Name + "(Clone)";
            root.m_ActiveSelf = false;
            foreach (KeyValuePair<Object, Object> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
            }

            Transform src = srcGo.transform;
            Transform t = root.transform;
            if ((object)parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                root.m_SceneHandle = parent.m_GameObject.m_SceneHandle;
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation ?? Quaternion.identity;
            }
            else if (worldSpace && (object)parent != null)
            {
                t.position = src.position;
                t.rotation = src.rotation;
            }
            root.m_ActiveSelf = srcGo.m_ActiveSelf;
            if (root.activeInHierarchy)
            {
                Engine.NotifyActivated(root);
            }
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Object, Object>> pairs)
        {
            GameObject go = new GameObject(src.m_Name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            go.isStatic = src.isStatic;
            go.hideFlags = src.hideFlags;
            go.m_SceneHandle = src.m_SceneHandle;
            map[src] = go;
            Transform srcT = src.transform;
            if (srcT.GetType() != typeof(Transform))
            {
                go.ReplaceTransform((Transform)CreateInstance(srcT.GetType()));
                pairs.Add(new KeyValuePair<Object, Object>(srcT, go.transform));
            }
            Transform t = go.transform;
            t.m_LocalPosition = srcT.m_LocalPosition;
            t.m_LocalRotation = srcT.m_LocalRotation;
            t.m_LocalScale = srcT.m_LocalScale;
            map[srcT] = t;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component copy = (Component)CreateInstance(c.GetType());
                copy.m_GameObject = go;
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).m_Enabled = b.m_Enabled;
                }
                go.m_Components.Add(copy);
                Engine.RegisterBehaviourOnly(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Object, Object>(c, copy));
            }
            foreach (Transform child in srcT.m_Children)
            {
                if (child.m_GameObject.m_Destroyed)
                {
                    continue;
                }
                GameObject childCopy = CloneTree(child.m_GameObject, map, pairs);
                childCopy.transform.m_Parent = t;
                t.m_Children.Add(childCopy.transform);
            }
            return go;
        }

        private static Object CreateInstance(Type type)
        {
            try
            {
                return (Object)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return (Object)FormatterServices.GetUninitializedObject(type);
            }
        }

        private static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(GameObject);
        }

        /// <summary>The fields Instantiate copies: serialized ones of scripts, all of the engine's own types.</summary>
        private static FieldInfo[] CopiedFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out FieldInfo[] cached))
                {
                    return cached;
                }
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && !IsCoreType(t) && t != typeof(object); t = t.BaseType)
                {
                    bool engineType = t.Assembly == typeof(Object).Assembly;
                    foreach (FieldInfo f in t.GetFields(InstanceFields))
                    {
                        if (engineType ? !f.IsInitOnly : IsSerialized(f))
                        {
                            list.Add(f);
                        }
                    }
                }
                FieldInfo[] result = list.ToArray();
                s_Fields[type] = result;
                return result;
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
            {
                return false;
            }
            bool reference = f.IsDefined(typeof(SerializeReference), false);
            if (!f.IsPublic && !reference && !f.IsDefined(typeof(SerializeField), false))
            {
                return false;
            }
            return reference || IsSerializableType(f.FieldType, 0);
        }

        private static bool IsSerializableType(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsInterface || depth > 1)
            {
                return false;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), depth + 1);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
            }
            if (t.IsAbstract)
            {
                return false;
            }
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType)
            {
                return true;
            }
            return t.IsSerializable || t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in CopiedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0, f.IsDefined(typeof(SerializeReference), false)));
            }
        }

        /// <summary>A copy as the engine's serializer makes it; a [SerializeReference] value (managedReference) is copied whatever its class.</summary>
        private static object CopyValue(object value, Dictionary<object, object> map, int depth, bool managedReference = false)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out object mapped) ? mapped : obj;
            }
            Type t = value.GetType();
            // Past nesting depth 16, a value is handed back uncopied, so a clone shares such an
            // object with the original. Unity's serializer stops at 10 levels of nesting.
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal || depth > 16)
            {
                return value;
            }
            if (t.IsValueType)
            {
                FieldInfo[] fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                bool hasRefs = false;
                foreach (FieldInfo f in fields)
                {
                    if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum)
                    {
                        hasRefs = true;
                        break;
                    }
                }
                if (!hasRefs || t.Assembly == typeof(Object).Assembly)
                {
                    return value;
                }
                object boxed = value;
                foreach (FieldInfo f in fields)
                {
                    if (!f.IsInitOnly)
                    {
                        f.SetValue(boxed, CopyValue(f.GetValue(value), map, depth + 1));
                    }
                }
                return boxed;
            }
            if (map.TryGetValue(value, out object already))
            {
                return already;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1, managedReference), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                map[value] = list;
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map, depth + 1, managedReference));
                }
                return list;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || !(managedReference || t.IsSerializable || t.IsDefined(typeof(SerializableAttribute), false)))
            {
                return value;
            }
            object instance;
            try
            {
                instance = Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                instance = FormatterServices.GetUninitializedObject(t);
            }
            map[value] = instance;
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
            {
                bool engineType = bt.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in bt.GetFields(InstanceFields))
                {
                    if (engineType ? !f.IsInitOnly && !f.IsNotSerialized : IsSerialized(f))
                    {
                        f.SetValue(instance, CopyValue(f.GetValue(value), map, depth + 1, f.IsDefined(typeof(SerializeReference), false)));
                    }
                }
            }
            return instance;
        }
    }
}
