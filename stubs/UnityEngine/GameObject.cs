// Stand-in for the Unity engine (UnityEngine.GameObject): game objects with components, active flags, tags and layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Options of SendMessage.</summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    /// <summary>Shapes of GameObject.CreatePrimitive.</summary>
    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }

    /// <summary>An object in the world: a Transform and the components added to it.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;

        /// <summary>Set on the root of a prefab asset (Engine.MarkAsPrefab): its hierarchy is never active and receives no messages.</summary>
        internal bool m_IsPrefabAsset;

        /// <summary>Handle of the scene that holds this object, for the SceneManagement stand-in (0: the active scene).</summary>
        internal int m_SceneHandle;

        private string m_Tag = "Untagged";
        private Transform m_Transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            m_Name = name ?? string.Empty;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.RegisterGameObject(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// This stub stores any value, while Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public bool activeSelf => m_ActiveSelf;
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetSceneOf(this);
        public ulong sceneCullingMask => ulong.MaxValue;

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed)
                {
                    return false;
                }
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf || t.m_GameObject.m_IsPrefabAsset)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        [Obsolete("use activeSelf or activeInHierarchy")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public string tag
        {
            get { return m_Tag; }
            // A null or empty tag becomes "Untagged" and any other string is kept as given, while
            // Unity throws for a tag that is not defined in the Tag Manager.
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag)
        {
            // This stub only compares strings, while Unity also logs an error when the tag is not
            // defined.
            return m_Tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            bool nowActive = activeInHierarchy;
            if (wasActive && !nowActive)
            {
                Engine.NotifyDeactivated(this);
            }
            else if (!wasActive && nowActive)
            {
                Engine.NotifyActivated(this);
            }
        }

        /// <summary>Replaces the Transform by a Transform subclass (RectTransform), keeping the hierarchy and local values.</summary>
        internal void ReplaceTransform(Transform replacement)
        {
            Transform old = m_Transform;
            replacement.m_GameObject = this;
            replacement.CopyFrom(old);
            m_Components[0] = replacement;
            m_Transform = replacement;
            old.m_Destroyed = true;
            Engine.Unregister(old);
        }

        // ---- Components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null)
            {
                throw new ArgumentNullException(nameof(componentType));
            }
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + componentType.Name + "' is not a component type that can be added.");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType.IsInstanceOfType(m_Transform))
                {
                    return m_Transform;
                }
                Transform replacement = (Transform)Activator.CreateInstance(componentType, true);
                ReplaceTransform(replacement);
                return replacement;
            }
            foreach (Component existing in m_Components)
            {
                if (!existing.m_Destroyed && HasDisallowingBase(existing.GetType(), componentType))
                {
                    Debug.LogError("Can't add component '" + componentType.Name + "' to " + m_Name + " because such a component is already added to the game object!");
                    return null;
                }
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (required != null && !required.IsAbstract && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            Component component;
            try
            {
                component = (Component)Activator.CreateInstance(componentType, true);
                SerializedFields.Fill(component);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            component.m_GameObject = this;
            m_Components.Add(component);
            Engine.NotifyComponentAdded(component);
            return component;
        }

        /// <summary>Whether both types share the class that carries [DisallowMultipleComponent].</summary>
        private static bool HasDisallowingBase(Type existing, Type added)
        {
            for (Type t = added; t != null && t != typeof(Component); t = t.BaseType)
            {
                if (t.IsDefined(typeof(DisallowMultipleComponent), false) && t.IsAssignableFrom(existing))
                {
                    return true;
                }
            }
            return false;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t && !c.m_Destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    if (t.Name == type || t.FullName == type)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null && !(component is Object o && o == null);
        }

        public bool TryGetComponent(Type type, out Component component)
        {
            component = GetComponent(type);
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(m_Components.Where(c => !c.m_Destroyed).OfType<T>());
        }

        public Component[] GetComponents(Type type)
        {
            return m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public void GetComponents(Type type, List<Component> results)
        {
            results.Clear();
            results.AddRange(m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)));
        }

        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                foreach (GameObject go in child.m_GameObject.SelfAndDescendants(includeInactive))
                {
                    yield return go;
                }
            }
        }

        internal IEnumerable<GameObject> SelfAndAncestors(bool includeInactive)
        {
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                if (includeInactive || t.m_GameObject.activeInHierarchy)
                {
                    yield return t.m_GameObject;
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject go in SelfAndDescendants(includeInactive))
            {
                T c = go.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (GameObject go in SelfAndDescendants(includeInactive))
            {
                Component c = go.GetComponent(type);
                if ((object)c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return SelfAndDescendants(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            GetComponentsInChildren(false, results);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return SelfAndDescendants(includeInactive).SelectMany(go => go.GetComponents(type)).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentInParent<T>(false);
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            foreach (GameObject go in SelfAndAncestors(includeInactive))
            {
                T c = go.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        public Component GetComponentInParent(Type type)
        {
            return GetComponentInParent(type, false);
        }

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            foreach (GameObject go in SelfAndAncestors(includeInactive))
            {
                Component c = go.GetComponent(type);
                if ((object)c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            return SelfAndAncestors(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray();
        }

        public void GetComponentsInParent<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInParent<T>(includeInactive));
        }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            return SelfAndAncestors(includeInactive).SelectMany(go => go.GetComponents(type)).ToArray();
        }

        // ---- Messages ----

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (GameObject go in SelfAndAncestors(true).ToArray())
            {
                received |= Messages.Send(go, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            SendMessageUpwards(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (GameObject go in SelfAndDescendants(true).ToArray())
            {
                received |= Messages.Send(go, methodName, parameter);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        // ---- Finding ----

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool fromRoot = name.StartsWith("/");
            string path = fromRoot ? name.Substring(1) : name;
            string[] parts = path.Split('/');
            foreach (GameObject go in Engine.GameObjects)
            {
                if (!go.activeInHierarchy || go.m_Name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.m_Transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.m_Parent;
                    if ((object)t == null || t.m_GameObject.m_Name != parts[i])
                    {
                        match = false;
                        break;
                    }
                }
                if (match && (!fromRoot || (object)t.m_Parent == null))
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no object carries gives null in this stub, while Unity throws for a tag
            // that is not defined.
            return Engine.GameObjects.FirstOrDefault(go => go.activeInHierarchy && go.m_Tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.GameObjects.Where(go => go.activeInHierarchy && go.m_Tag == tag).ToArray();
        }

        /// <summary>A game object with the named primitive's components where their stand-ins exist.</summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            // Unity's primitives also get a built-in mesh and a default material; this stub adds
            // only those of the three component types that exist in this assembly, and nothing
            // here assigns a mesh or material.
            string collider = type == PrimitiveType.Sphere ? "SphereCollider" : type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder ? "CapsuleCollider" : type == PrimitiveType.Cube ? "BoxCollider" : "MeshCollider";
            foreach (string typeName in new[] { "MeshFilter", "MeshRenderer", collider })
            {
                Type t = typeof(GameObject).Assembly.GetType("UnityEngine." + typeName);
                if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                {
                    go.AddComponent(t);
                }
            }
            return go;
        }
    }
}
