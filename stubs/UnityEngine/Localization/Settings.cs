// Stand-in for the Localization package (UnityEngine.Localization.Settings): settings that keep the selected locale, and in-memory string and asset databases.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Localization.SmartFormat;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using UnityEngine.Localization.Tables;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.Localization.Settings
{
    /// <summary>Whether a missing entry falls back to another locale.</summary>
    public enum FallbackBehavior
    {
        UseProjectSettings,
        DontUseFallback,
        UseFallback
    }

    /// <summary>The locales a project offers.</summary>
    public interface ILocalesProvider
    {
        List<Locale> Locales { get; }
        Locale GetLocale(LocaleIdentifier id);
        void AddLocale(Locale locale);
        bool RemoveLocale(Locale locale);
    }

    /// <summary>The available locales, kept in a list.</summary>
    [Serializable]
    public class LocalesProvider : ILocalesProvider
    {
        private readonly List<Locale> m_Locales = new List<Locale>();

        public List<Locale> Locales => m_Locales;

        public AsyncOperationHandle PreloadOperation => CompletedOperation.Succeeded(this);

        public Locale GetLocale(LocaleIdentifier id)
        {
            return m_Locales.FirstOrDefault(l => l != null && l.Identifier == id)
                ?? m_Locales.FirstOrDefault(l => l != null && id.CultureInfo != null && l.Identifier.CultureInfo != null
                    && l.Identifier.CultureInfo.TwoLetterISOLanguageName == id.CultureInfo.TwoLetterISOLanguageName
                    && (l.Identifier.CultureInfo.IsNeutralCulture || id.CultureInfo.IsNeutralCulture));
        }

        public Locale GetLocale(string code) => GetLocale(new LocaleIdentifier(code));

        public void AddLocale(Locale locale)
        {
            if (locale != null && !m_Locales.Contains(locale))
            {
                m_Locales.Add(locale);
            }
        }

        public bool RemoveLocale(Locale locale) => m_Locales.Remove(locale);
    }

    /// <summary>
    /// The localization settings. They start with one available locale, the project locale ("en"), selected;
    /// the selected locale is kept as set, and changing it raises <see cref="SelectedLocaleChanged"/>.
    /// </summary>
    public class LocalizationSettings : ScriptableObject
    {
        private static LocalizationSettings s_Instance;

        private ILocalesProvider m_AvailableLocales;
        private LocalizedStringDatabase m_StringDatabase;
        private LocalizedAssetDatabase m_AssetDatabase;
        private Locale m_SelectedLocale;
        private LocaleIdentifier m_ProjectLocaleIdentifier = new LocaleIdentifier("en");

        public event Action<Locale> OnSelectedLocaleChanged;

        public static LocalizationSettings Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = CreateInstance<LocalizationSettings>();
                }
                return s_Instance;
            }
            set => s_Instance = value;
        }

        public static bool HasSettings => s_Instance != null;

        public static bool InitializeSynchronously { get; set; }

        /// <summary>
        /// This handle has always already succeeded, since nothing is loaded here, whereas the
        /// package's initialization loads locales and tables and can finish frames later.
        /// </summary>
        public static AsyncOperationHandle<LocalizationSettings> InitializationOperation => CompletedOperation.Succeeded(Instance);

        public static event Action<Locale> SelectedLocaleChanged
        {
            add => Instance.OnSelectedLocaleChanged += value;
            remove => Instance.OnSelectedLocaleChanged -= value;
        }

        public static Locale SelectedLocale
        {
            get => Instance.GetSelectedLocale();
            set => Instance.SetSelectedLocale(value);
        }

        public static AsyncOperationHandle<Locale> SelectedLocaleAsync => CompletedOperation.Succeeded(Instance.GetSelectedLocale());

        public static ILocalesProvider AvailableLocales
        {
            get => Instance.GetAvailableLocales();
            set => Instance.SetAvailableLocales(value);
        }

        public static LocalizedStringDatabase StringDatabase
        {
            get => Instance.GetStringDatabase();
            set => Instance.m_StringDatabase = value;
        }

        public static LocalizedAssetDatabase AssetDatabase
        {
            get => Instance.GetAssetDatabase();
            set => Instance.m_AssetDatabase = value;
        }

        public static Locale ProjectLocale
        {
            get => Instance.GetAvailableLocales().GetLocale(Instance.m_ProjectLocaleIdentifier);
            set
            {
                if (value != null)
                {
                    Instance.m_ProjectLocaleIdentifier = value.Identifier;
                    Instance.GetAvailableLocales().AddLocale(value);
                }
            }
        }

        public ILocalesProvider GetAvailableLocales()
        {
            // No locales are loaded from assets here: the first read builds a provider holding
            // only a locale made from the project locale identifier, whereas the package loads the
            // project's locales through Addressables.
            if (m_AvailableLocales == null)
            {
                var provider = new LocalesProvider();
                provider.AddLocale(Locale.CreateLocale(m_ProjectLocaleIdentifier));
                m_AvailableLocales = provider;
            }
            return m_AvailableLocales;
        }

        public void SetAvailableLocales(ILocalesProvider available) => m_AvailableLocales = available;

        public LocalizedStringDatabase GetStringDatabase() => m_StringDatabase ?? (m_StringDatabase = new LocalizedStringDatabase());

        public LocalizedAssetDatabase GetAssetDatabase() => m_AssetDatabase ?? (m_AssetDatabase = new LocalizedAssetDatabase());

        /// <summary>The locale set last; before any is set, the project locale (or the first available one).</summary>
        public Locale GetSelectedLocale()
        {
            // The package chooses the first locale from its startup locale selectors, such as the
            // command line, player prefs or system language; this stub skips them entirely.
            if (m_SelectedLocale == null)
            {
                var available = GetAvailableLocales();
                m_SelectedLocale = available.GetLocale(m_ProjectLocaleIdentifier) ?? available.Locales.FirstOrDefault();
            }
            return m_SelectedLocale;
        }

        public AsyncOperationHandle<Locale> GetSelectedLocaleAsync() => CompletedOperation.Succeeded(GetSelectedLocale());

        public void SetSelectedLocale(Locale locale)
        {
            if (ReferenceEquals(m_SelectedLocale, locale))
            {
                return;
            }
            m_SelectedLocale = locale;
            OnSelectedLocaleChanged?.Invoke(locale);
            LocalizedString.RefreshAll();
        }

        public LocaleIdentifier GetProjectLocaleIdentifier() => m_ProjectLocaleIdentifier;
    }

    /// <summary>The tables of one kind, kept in memory per collection and locale.</summary>
    public abstract class LocalizedDatabase<TTable, TEntry> where TTable : DetailedLocalizationTable<TEntry> where TEntry : TableEntry
    {
        private readonly Dictionary<string, SharedTableData> m_SharedData = new Dictionary<string, SharedTableData>();
        private readonly Dictionary<(string, string), TTable> m_Tables = new Dictionary<(string, string), TTable>();

        public TableReference DefaultTable { get; set; }

        /// <summary>The table of a collection for a locale (the selected one by default), created empty on first use.</summary>
        public TTable GetTable(TableReference tableReference, Locale locale = null)
        {
            if (tableReference.ReferenceType == TableReference.Type.Empty)
            {
                tableReference = DefaultTable;
            }
            locale = locale ?? LocalizationSettings.SelectedLocale;
            var collection = tableReference.Key;
            var code = locale != null ? locale.Identifier.Code ?? string.Empty : string.Empty;
            if (m_Tables.TryGetValue((collection, code), out var table) && table != null)
            {
                return table;
            }
            // A collection with no table yet gets a new, empty one with new shared data, instead
            // of a table loaded through Addressables as in the package, so a misspelled collection
            // name never fails here.
            if (!m_SharedData.TryGetValue(collection, out var shared) || shared == null)
            {
                shared = ScriptableObject.CreateInstance<SharedTableData>();
                shared.TableCollectionName = tableReference.TableCollectionName ?? collection;
                shared.TableCollectionNameGuid = tableReference.TableCollectionNameGuid;
                m_SharedData[collection] = shared;
            }
            table = ScriptableObject.CreateInstance<TTable>();
            table.SharedData = shared;
            table.LocaleIdentifier = locale != null ? locale.Identifier : default;
            table.name = $"{shared.TableCollectionName}_{code}";
            m_Tables[(collection, code)] = table;
            return table;
        }

        public AsyncOperationHandle<TTable> GetTableAsync(TableReference tableReference, Locale locale = null) => CompletedOperation.Succeeded(GetTable(tableReference, locale));

        public AsyncOperationHandle<TTable> GetDefaultTableAsync() => GetTableAsync(DefaultTable);

        public TEntry GetTableEntry(TableReference tableReference, TableEntryReference tableEntryReference, Locale locale = null)
        {
            return GetTable(tableReference, locale).GetEntryFromReference(tableEntryReference);
        }

        /// <summary>Forgets every table (a test's clean start).</summary>
        public void ResetState()
        {
            m_Tables.Clear();
            m_SharedData.Clear();
        }
    }

    /// <summary>Localized strings from the in-memory string tables; an entry nobody set reads as its key.</summary>
    public class LocalizedStringDatabase : LocalizedDatabase<StringTable, StringTableEntry>
    {
        private SmartFormatter m_SmartFormatter;

        public SmartFormatter SmartFormatter
        {
            get
            {
                if (m_SmartFormatter == null)
                {
                    m_SmartFormatter = new SmartFormatter();
                    m_SmartFormatter.AddExtensions(new PersistentVariablesSource(m_SmartFormatter));
                }
                return m_SmartFormatter;
            }
            set => m_SmartFormatter = value;
        }

        public string NoTranslationFoundMessage { get; set; } = "No translation found for '{key}' in {table.TableCollectionName}";

        public string GetLocalizedString(TableEntryReference tableEntryReference, Locale locale = null, FallbackBehavior fallbackBehavior = FallbackBehavior.UseProjectSettings)
        {
            return GetLocalizedString(DefaultTable, tableEntryReference, null, locale, fallbackBehavior);
        }

        public string GetLocalizedString(TableEntryReference tableEntryReference, params object[] arguments)
        {
            return GetLocalizedString(DefaultTable, tableEntryReference, arguments);
        }

        public string GetLocalizedString(TableEntryReference tableEntryReference, IList<object> arguments, Locale locale = null,
            FallbackBehavior fallbackBehavior = FallbackBehavior.UseProjectSettings)
        {
            return GetLocalizedString(DefaultTable, tableEntryReference, arguments, locale, fallbackBehavior);
        }

        public string GetLocalizedString(TableReference tableReference, TableEntryReference tableEntryReference, Locale locale = null,
            FallbackBehavior fallbackBehavior = FallbackBehavior.UseProjectSettings)
        {
            return GetLocalizedString(tableReference, tableEntryReference, null, locale, fallbackBehavior);
        }

        public string GetLocalizedString(TableReference tableReference, TableEntryReference tableEntryReference, params object[] arguments)
        {
            return GetLocalizedString(tableReference, tableEntryReference, (IList<object>)arguments);
        }

        public string GetLocalizedString(TableReference tableReference, TableEntryReference tableEntryReference, IList<object> arguments,
            Locale locale = null, FallbackBehavior fallbackBehavior = FallbackBehavior.UseProjectSettings, IVariableGroup localVariables = null)
        {
            if (tableEntryReference.ReferenceType == TableEntryReference.Type.Empty)
            {
                return string.Empty;
            }
            var table = GetTable(tableReference, locale);
            var entry = table.GetEntryFromReference(tableEntryReference);
            // fallbackBehavior is ignored, so no other locale is tried, and a missing entry gives
            // an empty string without using NoTranslationFoundMessage; the package would try
            // fallback locales before reporting a missing translation.
            return entry?.GetLocalizedString(locale?.Formatter, arguments, localVariables) ?? string.Empty;
        }

        public AsyncOperationHandle<string> GetLocalizedStringAsync(TableEntryReference tableEntryReference, Locale locale = null,
            FallbackBehavior fallbackBehavior = FallbackBehavior.UseProjectSettings)
        {
            return CompletedOperation.Succeeded(GetLocalizedString(tableEntryReference, locale, fallbackBehavior));
        }

        public AsyncOperationHandle<string> GetLocalizedStringAsync(TableReference tableReference, TableEntryReference tableEntryReference, Locale locale = null,
            FallbackBehavior fallbackBehavior = FallbackBehavior.UseProjectSettings)
        {
            return CompletedOperation.Succeeded(GetLocalizedString(tableReference, tableEntryReference, locale, fallbackBehavior));
        }

        public AsyncOperationHandle<string> GetLocalizedStringAsync(TableReference tableReference, TableEntryReference tableEntryReference, IList<object> arguments,
            Locale locale = null, FallbackBehavior fallbackBehavior = FallbackBehavior.UseProjectSettings, IVariableGroup localVariables = null)
        {
            return CompletedOperation.Succeeded(GetLocalizedString(tableReference, tableEntryReference, arguments, locale, fallbackBehavior, localVariables));
        }
    }

    /// <summary>Localized assets; with no asset tables, an entry resolves through the asset registry by "table/key", then by key.</summary>
    public class LocalizedAssetDatabase : LocalizedDatabase<AssetTable, AssetTableEntry>
    {
        public TObject GetLocalizedAsset<TObject>(TableReference tableReference, TableEntryReference tableEntryReference, Locale locale = null,
            FallbackBehavior fallbackBehavior = FallbackBehavior.UseProjectSettings) where TObject : Object
        {
            if (tableEntryReference.ReferenceType == TableEntryReference.Type.Empty)
            {
                return null;
            }
            var key = GetTableEntry(tableReference, tableEntryReference, locale)?.Key ?? tableEntryReference.ResolveKeyName(null);
            var table = tableReference.ReferenceType == TableReference.Type.Empty ? DefaultTable : tableReference;
            // Assets come from Resources, first by "collection key/entry key" and then by the
            // entry key alone, and fallbackBehavior is ignored; the package instead loads the
            // entry's asset from the asset table through Addressables.
            return Resources.Load<TObject>($"{table.Key}/{key}") ?? Resources.Load<TObject>(key);
        }

        public TObject GetLocalizedAsset<TObject>(TableEntryReference tableEntryReference, Locale locale = null) where TObject : Object
        {
            return GetLocalizedAsset<TObject>(DefaultTable, tableEntryReference, locale);
        }

        public AsyncOperationHandle<TObject> GetLocalizedAssetAsync<TObject>(TableReference tableReference, TableEntryReference tableEntryReference, Locale locale = null,
            FallbackBehavior fallbackBehavior = FallbackBehavior.UseProjectSettings) where TObject : Object
        {
            return CompletedOperation.Succeeded(GetLocalizedAsset<TObject>(tableReference, tableEntryReference, locale, fallbackBehavior));
        }
    }
}
