// Stand-in for the Unity engine (UnityEngine.ScriptableObject): data objects created by CreateInstance, with Awake, OnEnable, OnDisable and OnDestroy.
using System;

namespace UnityEngine
{
    /// <summary>Base of the data assets.</summary>
    public class ScriptableObject : Object
    {
        internal bool m_Awoken;
        internal bool m_Enabled;

        public ScriptableObject()
        {
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Instance of " + type + " couldn't be created because it is not a ScriptableObject type that can be created.");
                return null;
            }
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            SerializedFields.Fill(so);
            so.EngineAwake();
            return so;
        }

        public static ScriptableObject CreateInstance(string className)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t;
                try
                {
                    t = a.GetType(className) ?? Array.Find(a.GetTypes(), x => x.Name == className && typeof(ScriptableObject).IsAssignableFrom(x));
                }
                catch (System.Reflection.ReflectionTypeLoadException)
                {
                    continue;
                }
                if (t != null)
                {
                    return CreateInstance(t);
                }
            }
            Debug.LogError("Instance of " + className + " couldn't be created because there is no script with that name.");
            return null;
        }

        /// <summary>Awake and OnEnable, as when the asset is created or loaded.</summary>
        internal void EngineAwake()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                CallMessage("Awake");
            }
            if (!m_Enabled && !m_Destroyed)
            {
                m_Enabled = true;
                CallMessage("OnEnable");
            }
        }

        internal void EngineDestroy()
        {
            if (m_Enabled)
            {
                m_Enabled = false;
                CallMessage("OnDisable");
            }
            if (m_Awoken)
            {
                CallMessage("OnDestroy");
            }
        }

        private void CallMessage(string message)
        {
            System.Reflection.MethodInfo m = Messages.FindNoArg(GetType(), message);
            if (m != null)
            {
                Messages.Call(this, m, null);
            }
        }

        /// <summary>
        /// Empty in this stub; in Unity this marks the object dirty so the editor saves its
        /// changes.
        /// </summary>
        public void SetDirty()
        {
        }
    }
}
