// Stand-in for the Unity engine (UnityEngine): finds and calls the script messages by name, as the engine does (cached per type).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Reflection cache of the messages each script type declares (public or private, in the class or its bases).</summary>
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string), MethodInfo> s_NoArg = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_All = new Dictionary<(Type, string), MethodInfo[]>();
        private static readonly Dictionary<Type, int> s_Order = new Dictionary<Type, int>();

        /// <summary>The parameterless method of that name, most derived first; null if none.</summary>
        internal static MethodInfo FindNoArg(Type type, string name)
        {
            lock (s_NoArg)
            {
                if (s_NoArg.TryGetValue((type, name), out MethodInfo cached))
                {
                    return cached;
                }
                MethodInfo found = null;
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Flags))
                    {
                        if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition)
                        {
                            found = m;
                            break;
                        }
                    }
                    if (found != null)
                    {
                        break;
                    }
                }
                s_NoArg[(type, name)] = found;
                return found;
            }
        }

        private static MethodInfo[] FindAll(Type type, string name)
        {
            lock (s_All)
            {
                if (s_All.TryGetValue((type, name), out MethodInfo[] cached))
                {
                    return cached;
                }
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Flags))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        {
                            list.Add(m);
                        }
                    }
                }
                MethodInfo[] result = list.ToArray();
                s_All[(type, name)] = result;
                return result;
            }
        }

        /// <summary>The method of that name that takes the value (or nothing).</summary>
        internal static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo noArg = null;
            foreach (MethodInfo m in FindAll(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1)
                {
                    Type pt = ps[0].ParameterType;
                    if (value == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(value))
                    {
                        return m;
                    }
                }
                else if (noArg == null)
                {
                    noArg = m;
                }
            }
            return noArg;
        }

        /// <summary>Calls the method; an exception is reported like the engine does and does not escape.</summary>
        internal static object Call(object target, MethodInfo method, object value)
        {
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Engine.ReportException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>Calls the parameterless message on the component if it declares it; Start-like IEnumerator results run as coroutines.</summary>
        internal static bool Invoke(Component target, string name)
        {
            MethodInfo method = FindNoArg(target.GetType(), name);
            if (method == null)
            {
                return false;
            }
            object result = Call(target, method, null);
            if (result is IEnumerator routine && target is MonoBehaviour mb && (object)mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy)
            {
                Scheduler.Start(mb, routine, name);
            }
            return true;
        }

        /// <summary>SendMessage: calls the method on every MonoBehaviour of the object that has it.</summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed)
                {
                    continue;
                }
                MethodInfo method = Find(c.GetType(), name, value);
                if (method == null)
                {
                    continue;
                }
                received = true;
                object result = Call(c, method, value);
                if (result is IEnumerator routine && go.activeInHierarchy)
                {
                    Scheduler.Start((MonoBehaviour)c, routine, name);
                }
            }
            return received;
        }

        /// <summary>The DefaultExecutionOrder of the type (0 when none).</summary>
        internal static int ExecutionOrder(Type type)
        {
            lock (s_Order)
            {
                if (!s_Order.TryGetValue(type, out int order))
                {
                    DefaultExecutionOrder attr = (DefaultExecutionOrder)Attribute.GetCustomAttribute(type, typeof(DefaultExecutionOrder), true);
                    order = attr?.order ?? 0;
                    s_Order[type] = order;
                }
                return order;
            }
        }
    }
}
