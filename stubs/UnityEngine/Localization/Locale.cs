// Stand-in for the Localization package (UnityEngine.Localization): locales and their identifiers.
using System;
using System.Globalization;
using UnityEngine.Localization.Metadata;

namespace UnityEngine.Localization
{
    /// <summary>A locale code such as "en" or "fr-CA", with the .NET culture of that code when there is one.</summary>
    [Serializable]
    public struct LocaleIdentifier : IEquatable<LocaleIdentifier>, IComparable<LocaleIdentifier>
    {
        [SerializeField] private string m_Code;

        public LocaleIdentifier(string code)
        {
            m_Code = code;
        }

        public LocaleIdentifier(CultureInfo culture)
        {
            m_Code = culture?.Name;
        }

        public string Code => m_Code;

        public CultureInfo CultureInfo
        {
            get
            {
                if (string.IsNullOrEmpty(m_Code))
                {
                    return null;
                }
                try
                {
                    return CultureInfo.GetCultureInfo(m_Code);
                }
                catch (CultureNotFoundException)
                {
                    return null;
                }
            }
        }

        public static implicit operator LocaleIdentifier(string code) => new LocaleIdentifier(code);

        public static implicit operator LocaleIdentifier(CultureInfo culture) => new LocaleIdentifier(culture);

        /// <summary>
        /// Codes match ignoring case here, so "en-GB" equals "en-gb", while the package compares
        /// codes case-sensitively; both treat a null code and an empty one as equal.
        /// </summary>
        public bool Equals(LocaleIdentifier other) => string.Equals(m_Code ?? string.Empty, other.m_Code ?? string.Empty, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => obj is LocaleIdentifier other && Equals(other);

        public override int GetHashCode() => (m_Code ?? string.Empty).ToLowerInvariant().GetHashCode();

        public int CompareTo(LocaleIdentifier other) => string.Compare(m_Code, other.m_Code, StringComparison.OrdinalIgnoreCase);

        public static bool operator ==(LocaleIdentifier left, LocaleIdentifier right) => left.Equals(right);

        public static bool operator !=(LocaleIdentifier left, LocaleIdentifier right) => !left.Equals(right);

        public override string ToString()
        {
            var culture = CultureInfo;
            return $"{(culture != null && !string.IsNullOrEmpty(culture.EnglishName) ? culture.EnglishName : "Custom")}({m_Code})";
        }
    }

    /// <summary>A locale: its identifier, display name, sort order and the formatter of its culture.</summary>
    public class Locale : ScriptableObject, IComparable<Locale>
    {
        [SerializeField] private LocaleIdentifier m_Identifier;
        [SerializeField] private string m_LocaleName;
        [SerializeField] private ushort m_SortOrder = 10000;
        private IFormatProvider m_Formatter;

        public LocaleIdentifier Identifier
        {
            get => m_Identifier;
            set
            {
                m_Identifier = value;
                m_Formatter = null;
            }
        }

        public string LocaleName
        {
            get => m_LocaleName;
            set => m_LocaleName = value;
        }

        public ushort SortOrder
        {
            get => m_SortOrder;
            set => m_SortOrder = value;
        }

        public MetadataCollection Metadata { get; } = new MetadataCollection();

        public virtual IFormatProvider Formatter
        {
            get => m_Formatter ?? Identifier.CultureInfo ?? CultureInfo.InvariantCulture;
            set => m_Formatter = value;
        }

        public static Locale CreateLocale(string code) => CreateLocale(new LocaleIdentifier(code));

        public static Locale CreateLocale(CultureInfo culture) => CreateLocale(new LocaleIdentifier(culture));

        public static Locale CreateLocale(LocaleIdentifier identifier)
        {
            var locale = CreateInstance<Locale>();
            locale.m_Identifier = identifier;
            var culture = identifier.CultureInfo;
            locale.m_LocaleName = culture != null && !string.IsNullOrEmpty(culture.EnglishName) ? culture.EnglishName : identifier.Code;
            locale.name = $"{locale.m_LocaleName} ({identifier.Code})";
            return locale;
        }

        public int CompareTo(Locale other)
        {
            if (other is null)
            {
                return -1;
            }
            return SortOrder == other.SortOrder
                ? string.Compare(ToString(), other.ToString(), StringComparison.Ordinal)
                : SortOrder.CompareTo(other.SortOrder);
        }

        public override string ToString() => string.IsNullOrEmpty(LocaleName) ? base.ToString() : LocaleName;
    }
}
