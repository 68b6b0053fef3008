// Stand-in for the Localization package (UnityEngine.Localization.Tables, .Metadata): string tables kept in memory; an entry nobody set reads as its key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Localization.Metadata;
using UnityEngine.Localization.Settings;

namespace UnityEngine.Localization.Metadata
{
    /// <summary>Data attached to a table, entry or locale.</summary>
    public interface IMetadata
    {
    }

    /// <summary>The metadata attached to one item.</summary>
    [Serializable]
    public class MetadataCollection
    {
        private readonly List<IMetadata> m_Items = new List<IMetadata>();

        public IList<IMetadata> MetadataEntries => m_Items;

        public bool HasData => m_Items.Count > 0;

        public TObject GetMetadata<TObject>() where TObject : class => m_Items.OfType<TObject>().FirstOrDefault();

        public IList<TObject> GetMetadatas<TObject>() where TObject : class => m_Items.OfType<TObject>().ToList();

        public bool HasMetadata<TObject>() where TObject : class => m_Items.OfType<TObject>().Any();

        public void AddMetadata(IMetadata metadata)
        {
            if (metadata != null)
            {
                m_Items.Add(metadata);
            }
        }

        public bool RemoveMetadata(IMetadata metadata) => m_Items.Remove(metadata);

        public bool Contains(IMetadata metadata) => m_Items.Contains(metadata);
    }
}

namespace UnityEngine.Localization.Tables
{
    /// <summary>A reference to a table collection, by name or by GUID.</summary>
    [Serializable]
    public struct TableReference : IEquatable<TableReference>
    {
        private const string k_GuidTag = "GUID:";

        /// <summary>How the reference names its table.</summary>
        public enum Type
        {
            Empty,
            Guid,
            Name
        }

        [SerializeField] private string m_TableCollectionName;

        public Type ReferenceType { get; private set; }

        public string TableCollectionName
        {
            get => ReferenceType == Type.Name ? m_TableCollectionName : null;
            private set => m_TableCollectionName = value;
        }

        public Guid TableCollectionNameGuid { get; private set; }

        /// <summary>The text used to find the table: its name, or "GUID:..." for a GUID reference.</summary>
        internal string Key => ReferenceType == Type.Guid ? k_GuidTag + TableCollectionNameGuid.ToString("N") : m_TableCollectionName ?? string.Empty;

        public static implicit operator TableReference(string tableCollectionName)
        {
            if (string.IsNullOrWhiteSpace(tableCollectionName))
            {
                return default;
            }
            if (tableCollectionName.StartsWith(k_GuidTag, StringComparison.Ordinal)
                && Guid.TryParse(tableCollectionName.Substring(k_GuidTag.Length), out var guid))
            {
                return guid;
            }
            return new TableReference { TableCollectionName = tableCollectionName, ReferenceType = Type.Name };
        }

        public static implicit operator TableReference(Guid tableCollectionNameGuid)
        {
            if (tableCollectionNameGuid == Guid.Empty)
            {
                return default;
            }
            return new TableReference { TableCollectionNameGuid = tableCollectionNameGuid, ReferenceType = Type.Guid };
        }

        public static implicit operator string(TableReference tableReference) => tableReference.TableCollectionName;

        public static implicit operator Guid(TableReference tableReference) => tableReference.TableCollectionNameGuid;

        public static string StringFromGuid(Guid guid) => k_GuidTag + guid.ToString("N");

        public bool Equals(TableReference other)
        {
            return ReferenceType == other.ReferenceType
                && (ReferenceType == Type.Guid ? TableCollectionNameGuid == other.TableCollectionNameGuid : m_TableCollectionName == other.m_TableCollectionName);
        }

        public override bool Equals(object obj) => obj is TableReference other && Equals(other);

        public override int GetHashCode() => Key.GetHashCode();

        public override string ToString()
        {
            switch (ReferenceType)
            {
                case Type.Guid:
                    return $"{nameof(TableReference)}({TableCollectionNameGuid})";
                case Type.Name:
                    return $"{nameof(TableReference)}({m_TableCollectionName})";
                default:
                    return $"{nameof(TableReference)}(Empty)";
            }
        }
    }

    /// <summary>A reference to an entry of a table, by key or by key id.</summary>
    [Serializable]
    public struct TableEntryReference : IEquatable<TableEntryReference>
    {
        /// <summary>How the reference names its entry.</summary>
        public enum Type
        {
            Empty,
            Name,
            Id
        }

        public Type ReferenceType { get; private set; }
        public long KeyId { get; private set; }
        public string Key { get; private set; }

        public static implicit operator TableEntryReference(string key)
        {
            return string.IsNullOrWhiteSpace(key) ? default : new TableEntryReference { Key = key, ReferenceType = Type.Name };
        }

        public static implicit operator TableEntryReference(long keyId)
        {
            return keyId == 0 ? default : new TableEntryReference { KeyId = keyId, ReferenceType = Type.Id };
        }

        public static implicit operator string(TableEntryReference entryReference) => entryReference.Key;

        public static implicit operator long(TableEntryReference entryReference) => entryReference.KeyId;

        /// <summary>The entry's key: the key itself, or the key the shared data holds for the id (the id as text when it holds none).</summary>
        public string ResolveKeyName(SharedTableData sharedData)
        {
            switch (ReferenceType)
            {
                case Type.Name:
                    return Key;
                case Type.Id:
                    return sharedData?.GetKey(KeyId) ?? KeyId.ToString();
                default:
                    return null;
            }
        }

        public bool Equals(TableEntryReference other)
        {
            return ReferenceType == other.ReferenceType && (ReferenceType == Type.Id ? KeyId == other.KeyId : Key == other.Key);
        }

        public override bool Equals(object obj) => obj is TableEntryReference other && Equals(other);

        public override int GetHashCode() => ReferenceType == Type.Id ? KeyId.GetHashCode() : Key?.GetHashCode() ?? 0;

        public override string ToString()
        {
            switch (ReferenceType)
            {
                case Type.Name:
                    return $"{nameof(TableEntryReference)}({Key})";
                case Type.Id:
                    return $"{nameof(TableEntryReference)}({KeyId})";
                default:
                    return $"{nameof(TableEntryReference)}(Empty)";
            }
        }
    }

    /// <summary>One key of a table collection, shared by the tables of every locale.</summary>
    [Serializable]
    public class SharedTableEntry
    {
        public long Id { get; internal set; }
        public string Key { get; internal set; }
        public MetadataCollection Metadata { get; } = new MetadataCollection();
    }

    /// <summary>The keys of a table collection.</summary>
    public class SharedTableData : ScriptableObject
    {
        private readonly List<SharedTableEntry> m_Entries = new List<SharedTableEntry>();
        private long m_NextId = 1;

        public string TableCollectionName { get; set; }
        public Guid TableCollectionNameGuid { get; set; }
        public List<SharedTableEntry> Entries => m_Entries;
        public MetadataCollection Metadata { get; } = new MetadataCollection();

        public SharedTableEntry GetEntry(string key) => m_Entries.FirstOrDefault(e => e.Key == key);

        public SharedTableEntry GetEntry(long id) => m_Entries.FirstOrDefault(e => e.Id == id);

        public SharedTableEntry GetEntryFromReference(TableEntryReference entryReference)
        {
            return entryReference.ReferenceType == TableEntryReference.Type.Id ? GetEntry(entryReference.KeyId) : GetEntry(entryReference.Key);
        }

        public string GetKey(long id) => GetEntry(id)?.Key;

        public long GetId(string key) => GetEntry(key)?.Id ?? 0;

        public long GetId(string key, bool addNewKey) => GetEntry(key)?.Id ?? (addNewKey ? AddKey(key).Id : 0);

        public bool Contains(string key) => GetEntry(key) != null;

        public bool Contains(long id) => GetEntry(id) != null;

        public SharedTableEntry AddKey(string key = null)
        {
            var id = m_NextId;
            return AddKey(key ?? $"New Entry {id}", id);
        }

        public SharedTableEntry AddKey(string key, long id)
        {
            if (Contains(key) || Contains(id))
            {
                return null;
            }
            var entry = new SharedTableEntry { Id = id, Key = key };
            m_Entries.Add(entry);
            m_NextId = Math.Max(m_NextId, id + 1);
            return entry;
        }

        public void RemoveKey(string key)
        {
            var entry = GetEntry(key);
            if (entry != null)
            {
                m_Entries.Remove(entry);
            }
        }

        public void RemoveKey(long id)
        {
            var entry = GetEntry(id);
            if (entry != null)
            {
                m_Entries.Remove(entry);
            }
        }
    }

    /// <summary>A table of one collection for one locale.</summary>
    public abstract class LocalizationTable : ScriptableObject
    {
        private SharedTableData m_SharedData;

        public LocaleIdentifier LocaleIdentifier { get; set; }

        public SharedTableData SharedData
        {
            get
            {
                // This getter creates an empty SharedTableData when none was assigned, so it never
                // returns null. In the Localization package the property only returns the assigned
                // value, which can be null.
                if (m_SharedData == null)
                {
                    m_SharedData = CreateInstance<SharedTableData>();
                }
                return m_SharedData;
            }
            set => m_SharedData = value;
        }

        public string TableCollectionName => SharedData.TableCollectionName;

        public Guid TableCollectionNameGuid => SharedData.TableCollectionNameGuid;

        public MetadataCollection MetadataEntries { get; } = new MetadataCollection();

        public override string ToString() => $"{TableCollectionName}({LocaleIdentifier})";
    }

    /// <summary>A table whose entries are of one kind.</summary>
    public abstract class DetailedLocalizationTable<TEntry> : LocalizationTable, IDictionary<long, TEntry> where TEntry : TableEntry
    {
        private readonly Dictionary<long, TEntry> m_Entries = new Dictionary<long, TEntry>();

        protected abstract TEntry CreateTableEntry(SharedTableEntry sharedEntry, string localized);

        /// <summary>The entry for <paramref name="key"/>; an entry nobody set is created holding its key.</summary>
        public TEntry GetEntry(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            // A key with no entry is added to the shared data, and an entry holding the key as its
            // value is created and kept, so this lookup never misses on a non-empty key. In the
            // Localization package, GetEntry leaves the shared data alone and returns null for a
            // key that has no entry.
            var shared = SharedData.GetEntry(key) ?? SharedData.AddKey(key);
            return GetOrCreate(shared);
        }

        /// <summary>The entry for <paramref name="keyId"/>; an entry nobody set is created holding its key (the id as text without one).</summary>
        public TEntry GetEntry(long keyId)
        {
            if (keyId == 0)
            {
                return null;
            }
            // This works like the key lookup: an id with no entry is added with the id as text for
            // its key, and an entry holding that text is created. The package's GetEntry returns
            // null here instead.
            var shared = SharedData.GetEntry(keyId) ?? SharedData.AddKey(keyId.ToString(), keyId) ?? SharedData.GetEntry(keyId);
            return shared == null ? null : GetOrCreate(shared);
        }

        public TEntry GetEntryFromReference(TableEntryReference entryReference)
        {
            switch (entryReference.ReferenceType)
            {
                case TableEntryReference.Type.Name:
                    return GetEntry(entryReference.Key);
                case TableEntryReference.Type.Id:
                    return GetEntry(entryReference.KeyId);
                default:
                    return null;
            }
        }

        private TEntry GetOrCreate(SharedTableEntry shared)
        {
            if (!m_Entries.TryGetValue(shared.Id, out var entry))
            {
                entry = CreateTableEntry(shared, shared.Key);
                m_Entries[shared.Id] = entry;
            }
            return entry;
        }

        public TEntry AddEntry(string key, string localized)
        {
            var shared = SharedData.GetEntry(key) ?? SharedData.AddKey(key);
            var entry = CreateTableEntry(shared, localized);
            m_Entries[shared.Id] = entry;
            return entry;
        }

        public TEntry AddEntry(long keyId, string localized)
        {
            var shared = SharedData.GetEntry(keyId) ?? SharedData.AddKey(keyId.ToString(), keyId);
            var entry = CreateTableEntry(shared, localized);
            m_Entries[shared.Id] = entry;
            return entry;
        }

        public bool RemoveEntry(string key)
        {
            var shared = SharedData.GetEntry(key);
            return shared != null && m_Entries.Remove(shared.Id);
        }

        public bool RemoveEntry(long keyId) => m_Entries.Remove(keyId);

        public TEntry this[long key]
        {
            get => m_Entries[key];
            set => m_Entries[key] = value;
        }

        public TEntry this[string key]
        {
            get => GetEntry(key);
            set
            {
                var shared = SharedData.GetEntry(key) ?? SharedData.AddKey(key);
                m_Entries[shared.Id] = value;
            }
        }

        public ICollection<long> Keys => m_Entries.Keys;
        public ICollection<TEntry> Values => m_Entries.Values;
        public int Count => m_Entries.Count;
        public bool IsReadOnly => false;

        public void Add(long key, TEntry value) => m_Entries.Add(key, value);

        public void Add(KeyValuePair<long, TEntry> item) => m_Entries.Add(item.Key, item.Value);

        public bool ContainsKey(long key) => m_Entries.ContainsKey(key);

        public bool Contains(KeyValuePair<long, TEntry> item) => m_Entries.TryGetValue(item.Key, out var value) && value == item.Value;

        public bool Remove(long key) => m_Entries.Remove(key);

        public bool Remove(KeyValuePair<long, TEntry> item) => Contains(item) && m_Entries.Remove(item.Key);

        public bool TryGetValue(long key, out TEntry value) => m_Entries.TryGetValue(key, out value);

        public void Clear() => m_Entries.Clear();

        public void CopyTo(KeyValuePair<long, TEntry>[] array, int arrayIndex) => ((ICollection<KeyValuePair<long, TEntry>>)m_Entries).CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<long, TEntry>> GetEnumerator() => m_Entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>An entry of a table.</summary>
    public class TableEntry
    {
        internal LocalizationTable m_Table;
        internal SharedTableEntry m_SharedEntry;

        public LocalizationTable Table => m_Table;
        public SharedTableEntry SharedEntry => m_SharedEntry;
        public string Key => m_SharedEntry?.Key;
        public long KeyId => m_SharedEntry?.Id ?? 0;
        public string LocalizedValue => Data;
        public MetadataCollection MetadataEntries { get; } = new MetadataCollection();
        internal string Data { get; set; }

        public bool RemoveFromTable()
        {
            switch (m_Table)
            {
                case StringTable strings:
                    return strings.RemoveEntry(KeyId);
                case AssetTable assets:
                    return assets.RemoveEntry(KeyId);
                default:
                    return false;
            }
        }

        public override string ToString() => $"{KeyId} - {LocalizedValue}";
    }

    /// <summary>A string entry; <see cref="GetLocalizedString()"/> formats its value with the arguments given.</summary>
    public class StringTableEntry : TableEntry
    {
        public string Value
        {
            get => Data;
            set => Data = value;
        }

        public bool IsSmart { get; set; }

        public string GetLocalizedString() => GetLocalizedString(null, null, null);

        public string GetLocalizedString(params object[] args) => GetLocalizedString(null, args, null);

        public string GetLocalizedString(IList<object> args) => GetLocalizedString(null, args, null);

        public string GetLocalizedString(IFormatProvider formatProvider, IList<object> args) => GetLocalizedString(formatProvider, args, null);

        internal string GetLocalizedString(IFormatProvider formatProvider, IList<object> args, SmartFormat.PersistentVariables.IVariableGroup localVariables)
        {
            // IsSmart is never read: every value goes through the same SmartFormatter call. The
            // Localization package uses Smart Format only for smart entries and otherwise applies
            // string.Format when arguments are given.
            var provider = formatProvider ?? LocalizationSettings.SelectedLocale?.Formatter;
            return SmartFormat.SmartFormatter.FormatTokens(provider, Value, args, localVariables);
        }
    }

    /// <summary>A table of strings for one locale.</summary>
    public class StringTable : DetailedLocalizationTable<StringTableEntry>
    {
        protected override StringTableEntry CreateTableEntry(SharedTableEntry sharedEntry, string localized)
        {
            return new StringTableEntry { m_Table = this, m_SharedEntry = sharedEntry, Value = localized };
        }
    }

    /// <summary>An asset entry: the GUID of the asset for this locale.</summary>
    public class AssetTableEntry : TableEntry
    {
        public string Guid
        {
            get => Data;
            set => Data = value;
        }

        public bool IsEmpty => string.IsNullOrEmpty(Guid);
    }

    /// <summary>A table of asset GUIDs for one locale.</summary>
    public class AssetTable : DetailedLocalizationTable<AssetTableEntry>
    {
        protected override AssetTableEntry CreateTableEntry(SharedTableEntry sharedEntry, string localized)
        {
            // GetOrCreate passes the key as the localized text, so this comparison leaves an asset
            // entry that nobody set with a null Guid, and IsEmpty is true for it.
            return new AssetTableEntry { m_Table = this, m_SharedEntry = sharedEntry, Guid = localized == sharedEntry.Key ? null : localized };
        }
    }
}
