// Stand-in for the Localization package (UnityEngine.Localization.Components, .Events): the component that pushes a localized string into an event.
using System;
using UnityEngine.Events;
using UnityEngine.Localization.Events;

namespace UnityEngine.Localization.Events
{
    /// <summary>An event that receives a string.</summary>
    [Serializable]
    public class UnityEventString : UnityEvent<string>
    {
    }
}

namespace UnityEngine.Localization.Components
{
    /// <summary>A component that localizes.</summary>
    public abstract class LocalizedMonoBehaviour : MonoBehaviour
    {
    }

    /// <summary>Sends the text of <see cref="StringReference"/> to <see cref="OnUpdateString"/> while enabled, and whenever it changes.</summary>
    public class LocalizeStringEvent : LocalizedMonoBehaviour
    {
        [SerializeField] private LocalizedString m_StringReference = new LocalizedString();
        [SerializeField] private UnityEventString m_UpdateString = new UnityEventString();
        private bool m_Subscribed;

        public LocalizedString StringReference
        {
            get => m_StringReference;
            set
            {
                ClearChangeHandler();
                m_StringReference = value;
                if (isActiveAndEnabled)
                {
                    RegisterChangeHandler();
                }
            }
        }

        public UnityEventString OnUpdateString
        {
            get => m_UpdateString;
            set => m_UpdateString = value;
        }

        public void RefreshString() => m_StringReference?.RefreshString();

        public void SetTable(string tableReference) => m_StringReference.TableReference = tableReference;

        public void SetEntry(string entryName) => m_StringReference.TableEntryReference = entryName;

        protected virtual void OnEnable() => RegisterChangeHandler();

        protected virtual void OnDisable() => ClearChangeHandler();

        protected virtual void UpdateString(string value) => m_UpdateString?.Invoke(value);

        private void RegisterChangeHandler()
        {
            if (m_StringReference == null || m_Subscribed)
            {
                return;
            }
            m_Subscribed = true;
            m_StringReference.StringChanged += UpdateString;
        }

        private void ClearChangeHandler()
        {
            if (m_StringReference != null && m_Subscribed)
            {
                m_StringReference.StringChanged -= UpdateString;
            }
            m_Subscribed = false;
        }
    }
}
