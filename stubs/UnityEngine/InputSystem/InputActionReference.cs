// Stand-in for the Input System package (UnityEngine.InputSystem): references to actions inside assets.
using System;

namespace UnityEngine.InputSystem
{
    /// <summary>An asset that points at one action of an <see cref="InputActionAsset"/> (or at a free-standing action).</summary>
    public class InputActionReference : ScriptableObject
    {
        [SerializeField] internal InputActionAsset m_Asset;
        [SerializeField] internal string m_ActionId;
        private InputAction m_Action;

        public InputActionAsset asset => m_Asset;

        public InputAction action
        {
            get
            {
                if (m_Action == null && m_Asset != null && !string.IsNullOrEmpty(m_ActionId))
                {
                    m_Action = m_Asset.FindAction(m_ActionId);
                }
                return m_Action;
            }
        }

        public void Set(InputAction action)
        {
            if (action == null)
            {
                m_Asset = null;
                m_ActionId = null;
                m_Action = null;
                return;
            }
            // An action with no map or no asset is accepted here and stored with a null asset,
            // whereas the real package throws InvalidOperationException for such an action.
            m_Asset = action.actionMap?.asset;
            m_ActionId = action.id.ToString();
            m_Action = action;
            name = GetDisplayName(action);
        }

        public void Set(InputActionAsset asset, string mapName, string actionName)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }
            var map = asset.FindActionMap(mapName, true);
            Set(map.FindAction(actionName, true));
        }

        public static InputActionReference Create(InputAction action)
        {
            var reference = CreateInstance<InputActionReference>();
            reference.Set(action);
            return reference;
        }

        public InputAction ToInputAction() => action;

        public static implicit operator InputAction(InputActionReference reference) => reference?.action;

        private static string GetDisplayName(InputAction action)
        {
            return action.actionMap != null && !string.IsNullOrEmpty(action.actionMap.name)
                ? $"{action.actionMap.name}/{action.name}"
                : action.name;
        }

        public override string ToString()
        {
            var current = action;
            if (current == null)
            {
                return base.ToString();
            }
            return m_Asset != null ? $"{m_Asset.name}:{GetDisplayName(current)}" : GetDisplayName(current);
        }
    }

    /// <summary>Either an embedded action or a reference to one.</summary>
    [Serializable]
    public struct InputActionProperty : IEquatable<InputActionProperty>
    {
        [SerializeField] private bool m_UseReference;
        [SerializeField] private InputAction m_Action;
        [SerializeField] private InputActionReference m_Reference;

        public InputActionProperty(InputAction action)
        {
            m_UseReference = false;
            m_Action = action;
            m_Reference = null;
        }

        public InputActionProperty(InputActionReference reference)
        {
            m_UseReference = true;
            m_Action = null;
            m_Reference = reference;
        }

        public InputAction action => m_UseReference ? (m_Reference != null ? m_Reference.action : null) : m_Action;

        public InputActionReference reference => m_UseReference ? m_Reference : null;

        public bool Equals(InputActionProperty other) => ReferenceEquals(action, other.action);

        public override bool Equals(object obj) => obj is InputActionProperty other && Equals(other);

        public override int GetHashCode() => action?.GetHashCode() ?? 0;

        public static bool operator ==(InputActionProperty left, InputActionProperty right) => left.Equals(right);

        public static bool operator !=(InputActionProperty left, InputActionProperty right) => !left.Equals(right);
    }
}
