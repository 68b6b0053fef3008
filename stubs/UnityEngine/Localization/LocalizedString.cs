// Stand-in for the Localization package (UnityEngine.Localization): localized strings, tables and assets, read from the in-memory tables (an unset entry reads as its key).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.SmartFormat.Core.Extensions;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using UnityEngine.Localization.Tables;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.Localization
{
    /// <summary>A reference to a table and one of its entries.</summary>
    [Serializable]
    public abstract class LocalizedReference
    {
        [SerializeField] private TableReference m_TableReference;
        [SerializeField] private TableEntryReference m_TableEntryReference;
        [SerializeField] private FallbackBehavior m_FallbackState;
        private Locale m_LocaleOverride;

        public TableReference TableReference
        {
            get => m_TableReference;
            set
            {
                if (value.Equals(m_TableReference))
                {
                    return;
                }
                m_TableReference = value;
                ForceUpdate();
            }
        }

        public TableEntryReference TableEntryReference
        {
            get => m_TableEntryReference;
            set
            {
                if (value.Equals(m_TableEntryReference))
                {
                    return;
                }
                m_TableEntryReference = value;
                ForceUpdate();
            }
        }

        public FallbackBehavior FallbackState
        {
            get => m_FallbackState;
            set => m_FallbackState = value;
        }

        public Locale LocaleOverride
        {
            get => m_LocaleOverride;
            set
            {
                m_LocaleOverride = value;
                ForceUpdate();
            }
        }

        /// <summary>
        /// WaitForCompletion is only stored and changes nothing, because every load in this stub is
        /// already synchronous. In the package it forces the next load to complete at once.
        /// </summary>
        public virtual bool WaitForCompletion { get; set; }

        public bool IsEmpty => m_TableReference.ReferenceType == TableReference.Type.Empty || m_TableEntryReference.ReferenceType == TableEntryReference.Type.Empty;

        public void SetReference(TableReference table, TableEntryReference entry)
        {
            m_TableReference = table;
            m_TableEntryReference = entry;
            ForceUpdate();
        }

        protected internal abstract void ForceUpdate();

        public override string ToString() => $"[{m_TableReference}]{m_TableEntryReference}";
    }

    /// <summary>
    /// A localized string: its text comes from the string database (an entry nobody set reads as its key),
    /// formatted with <see cref="Arguments"/> and its local variables. Subscribing to <see cref="StringChanged"/>
    /// calls the handler at once, and again whenever the locale, the reference or a local variable changes.
    /// </summary>
    [Serializable]
    public class LocalizedString : LocalizedReference, IVariableGroup, IDictionary<string, IVariable>, IVariableValueChanged
    {
        /// <summary>
        /// Strings with at least one handler are kept here so that RefreshAll can push new text to
        /// them, and the list is emptied on Engine.Resetting. The package instead has each string
        /// subscribe to LocalizationSettings.SelectedLocaleChanged when its first handler is added.
        /// </summary>
        private static readonly List<LocalizedString> s_Listening = new List<LocalizedString>();

        private readonly List<ChangeHandler> m_Handlers = new List<ChangeHandler>();
        private readonly Dictionary<string, IVariable> m_Variables = new Dictionary<string, IVariable>();

        public delegate void ChangeHandler(string value);

        static LocalizedString()
        {
            Engine.Resetting += s_Listening.Clear;
        }

        public LocalizedString()
        {
        }

        public LocalizedString(TableReference tableReference, TableEntryReference entryReference)
        {
            SetReference(tableReference, entryReference);
        }

        public event ChangeHandler StringChanged
        {
            add
            {
                if (value == null)
                {
                    return;
                }
                m_Handlers.Add(value);
                if (m_Handlers.Count == 1)
                {
                    s_Listening.Add(this);
                }
                // The new handler is always called synchronously with the text, inside the
                // subscription itself. In the package, the first call can come later, once the
                // table has finished loading asynchronously.
                value(GetLocalizedString());
            }
            remove
            {
                if (m_Handlers.Remove(value) && m_Handlers.Count == 0)
                {
                    s_Listening.Remove(this);
                }
            }
        }

        public event Action<IVariable> ValueChanged;

        public IList<object> Arguments { get; set; }

        public bool HasChangeHandler => m_Handlers.Count > 0;

        /// <summary>Calls the <see cref="StringChanged"/> handlers with the current text; false when there are none.</summary>
        public bool RefreshString()
        {
            if (m_Handlers.Count == 0)
            {
                return false;
            }
            var text = GetLocalizedString();
            foreach (var handler in m_Handlers.ToArray())
            {
                handler(text);
            }
            ValueChanged?.Invoke(this);
            return true;
        }

        protected internal override void ForceUpdate() => RefreshString();

        internal static void RefreshAll()
        {
            foreach (var localized in s_Listening.ToArray())
            {
                localized.RefreshString();
            }
        }

        public string GetLocalizedString() => GetLocalizedString(Arguments);

        public string GetLocalizedString(params object[] arguments) => GetLocalizedString((IList<object>)arguments);

        public string GetLocalizedString(IList<object> arguments)
        {
            return LocalizationSettings.StringDatabase.GetLocalizedString(TableReference, TableEntryReference, arguments, LocaleOverride, FallbackState, this);
        }

        /// <summary>
        /// Each async variant computes the text on the spot and returns an operation that has
        /// already succeeded. The package starts an asynchronous load instead.
        /// </summary>
        public AsyncOperationHandle<string> GetLocalizedStringAsync() => CompletedOperation.Succeeded(GetLocalizedString());

        public AsyncOperationHandle<string> GetLocalizedStringAsync(params object[] arguments) => CompletedOperation.Succeeded(GetLocalizedString(arguments));

        public AsyncOperationHandle<string> GetLocalizedStringAsync(IList<object> arguments) => CompletedOperation.Succeeded(GetLocalizedString(arguments));

        public object GetSourceValue(ISelectorInfo selector) => GetLocalizedString();

        public IVariable this[string name]
        {
            get => m_Variables[name];
            set
            {
                Remove(name);
                Add(name, value);
            }
        }

        public ICollection<string> Keys => m_Variables.Keys;
        public ICollection<IVariable> Values => m_Variables.Values;
        public int Count => m_Variables.Count;
        public bool IsReadOnly => false;

        public void Add(string name, IVariable variable)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A variable needs a name", nameof(name));
            }
            m_Variables.Add(name, variable);
            if (variable is IVariableValueChanged changing)
            {
                changing.ValueChanged += OnVariableChanged;
            }
            RefreshString();
        }

        public void Add(KeyValuePair<string, IVariable> item) => Add(item.Key, item.Value);

        public bool Remove(string name)
        {
            if (!m_Variables.TryGetValue(name, out var variable))
            {
                return false;
            }
            m_Variables.Remove(name);
            if (variable is IVariableValueChanged changing)
            {
                changing.ValueChanged -= OnVariableChanged;
            }
            RefreshString();
            return true;
        }

        public bool Remove(KeyValuePair<string, IVariable> item) => Contains(item) && Remove(item.Key);

        public bool ContainsKey(string name) => m_Variables.ContainsKey(name);

        public bool Contains(KeyValuePair<string, IVariable> item) => m_Variables.TryGetValue(item.Key, out var value) && ReferenceEquals(value, item.Value);

        public bool TryGetValue(string name, out IVariable value) => m_Variables.TryGetValue(name, out value);

        public void Clear()
        {
            foreach (var name in new List<string>(m_Variables.Keys))
            {
                Remove(name);
            }
        }

        public void CopyTo(KeyValuePair<string, IVariable>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, IVariable>>)m_Variables).CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<string, IVariable>> GetEnumerator() => m_Variables.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void OnVariableChanged(IVariable variable) => RefreshString();
    }

    /// <summary>A reference to a table collection, resolved for the selected locale.</summary>
    [Serializable]
    public abstract class LocalizedTable<TTable, TEntry> where TTable : DetailedLocalizationTable<TEntry> where TEntry : TableEntry
    {
        [SerializeField] private TableReference m_TableReference;
        private readonly List<ChangeHandler> m_Handlers = new List<ChangeHandler>();

        public delegate void ChangeHandler(TTable value);

        public TableReference TableReference
        {
            get => m_TableReference;
            set
            {
                m_TableReference = value;
                ForceUpdate();
            }
        }

        public Locale LocaleOverride { get; set; }

        public bool IsEmpty => m_TableReference.ReferenceType == TableReference.Type.Empty;

        /// <summary>Calls the handler at once with the table, and again when the locale changes.</summary>
        public event ChangeHandler TableChanged
        {
            add
            {
                if (value == null)
                {
                    return;
                }
                m_Handlers.Add(value);
                if (m_Handlers.Count == 1)
                {
                    LocalizationSettings.SelectedLocaleChanged += OnLocaleChanged;
                }
                // As with strings, the table is handed over synchronously on subscription, not
                // after an asynchronous load as in the package.
                value(GetTable());
            }
            remove
            {
                if (m_Handlers.Remove(value) && m_Handlers.Count == 0)
                {
                    LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged;
                }
            }
        }

        protected abstract TTable LoadTable();

        public TTable GetTable() => LoadTable();

        public AsyncOperationHandle<TTable> GetTableAsync() => CompletedOperation.Succeeded(LoadTable());

        private void OnLocaleChanged(Locale locale) => ForceUpdate();

        private void ForceUpdate()
        {
            if (m_Handlers.Count == 0)
            {
                return;
            }
            var table = GetTable();
            foreach (var handler in m_Handlers.ToArray())
            {
                handler(table);
            }
        }

        public override string ToString() => m_TableReference.ToString();
    }

    /// <summary>A reference to a string table collection.</summary>
    [Serializable]
    public class LocalizedStringTable : LocalizedTable<StringTable, StringTableEntry>
    {
        public LocalizedStringTable()
        {
        }

        public LocalizedStringTable(TableReference tableReference)
        {
            TableReference = tableReference;
        }

        protected override StringTable LoadTable() => LocalizationSettings.StringDatabase.GetTable(TableReference, LocaleOverride);

        public static implicit operator TableReference(LocalizedStringTable table) => table?.TableReference ?? default;
    }

    /// <summary>A reference to an asset table collection.</summary>
    [Serializable]
    public class LocalizedAssetTable : LocalizedTable<AssetTable, AssetTableEntry>
    {
        protected override AssetTable LoadTable() => LocalizationSettings.AssetDatabase.GetTable(TableReference, LocaleOverride);
    }

    /// <summary>
    /// A localized asset. There are no asset tables, so an entry resolves through the asset registry
    /// (<see cref="Resources.Register"/>) by "table/key" or by key; nothing registered loads as null.
    /// </summary>
    [Serializable]
    public class LocalizedAsset<TObject> : LocalizedReference where TObject : Object
    {
        private readonly List<ChangeHandler> m_Handlers = new List<ChangeHandler>();

        public delegate void ChangeHandler(TObject value);

        public event ChangeHandler AssetChanged
        {
            add
            {
                if (value == null)
                {
                    return;
                }
                m_Handlers.Add(value);
                // Adding a handler here calls it once and registers no locale-change listener, so
                // only the reference setters reach ForceUpdate. The package's LocalizedAsset
                // subscribes to SelectedLocaleChanged for its first handler and reloads on a
                // locale change.
                value(LoadAsset());
            }
            remove => m_Handlers.Remove(value);
        }

        public TObject LoadAsset() => LocalizationSettings.AssetDatabase.GetLocalizedAsset<TObject>(TableReference, TableEntryReference, LocaleOverride);

        public AsyncOperationHandle<TObject> LoadAssetAsync() => CompletedOperation.Succeeded(LoadAsset());

        protected internal override void ForceUpdate()
        {
            if (m_Handlers.Count == 0)
            {
                return;
            }
            var asset = LoadAsset();
            foreach (var handler in m_Handlers.ToArray())
            {
                handler(asset);
            }
        }
    }

    /// <summary>A localized prefab.</summary>
    [Serializable]
    public class LocalizedGameObject : LocalizedAsset<GameObject>
    {
    }
}
