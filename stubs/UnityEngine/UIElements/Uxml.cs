// Stand-in for the engine's UI (UnityEngine.UIElements): UXML factories, traits and attribute descriptions (there are no .uxml files; Init runs when code calls it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.UIElements
{
    /// <summary>The attributes of one UXML element, by name.</summary>
    public interface IUxmlAttributes
    {
        bool TryGetAttributeValue(string attributeName, out string value);
    }

    /// <summary>Where a UXML element is being created.</summary>
    public struct CreationContext : IEquatable<CreationContext>
    {
        public static readonly CreationContext Default = new CreationContext();

        public CreationContext(VisualElement target, VisualTreeAsset visualTreeAsset)
        {
            this.target = target;
            this.visualTreeAsset = visualTreeAsset;
            slotInsertionPoints = new Dictionary<string, VisualElement>();
        }

        public VisualElement target { get; private set; }
        public VisualTreeAsset visualTreeAsset { get; private set; }
        public Dictionary<string, VisualElement> slotInsertionPoints { get; private set; }

        public bool Equals(CreationContext other) => target == other.target && visualTreeAsset == other.visualTreeAsset;
        public override bool Equals(object obj) => obj is CreationContext c && Equals(c);
        public override int GetHashCode() => target?.GetHashCode() ?? 0;
    }

    /// <summary>A child element type allowed under a UXML element.</summary>
    public class UxmlChildElementDescription
    {
        public UxmlChildElementDescription(Type t)
        {
            if (t == null) throw new ArgumentNullException(nameof(t));
            elementName = t.Name;
            elementNamespace = t.Namespace;
        }

        public string elementName { get; protected set; }
        public string elementNamespace { get; protected set; }
    }

    public abstract class UxmlTypeRestriction : IEquatable<UxmlTypeRestriction>
    {
        public virtual bool Equals(UxmlTypeRestriction other) => ReferenceEquals(this, other);
    }

    public class UxmlValueMatches : UxmlTypeRestriction
    {
        public string regex { get; set; }
    }

    public class UxmlValueBounds : UxmlTypeRestriction
    {
        public string min { get; set; }
        public string max { get; set; }
        public bool excludeMin { get; set; }
        public bool excludeMax { get; set; }
    }

    public class UxmlEnumeration : UxmlTypeRestriction
    {
        public IEnumerable<string> values { get; set; } = new List<string>();
    }

    /// <summary>One UXML attribute: its name and default; reads its value from a bag.</summary>
    public abstract class UxmlAttributeDescription
    {
        public enum Use { None, Optional, Prohibited, Required }

        protected UxmlAttributeDescription()
        {
            use = Use.Optional;
            restriction = null;
        }

        public string name { get; set; }
        public IEnumerable<string> obsoleteNames { get; set; } = Array.Empty<string>();
        /// <summary>
        /// None of the constructors below ever sets typeNamespace, so it stays null in this stub,
        /// unlike Unity, where the built-in attribute descriptions set it to the XML Schema
        /// namespace.
        /// </summary>
        public string type { get; protected set; }
        public string typeNamespace { get; protected set; }
        public abstract string defaultValueAsString { get; }
        public Use use { get; set; }
        public UxmlTypeRestriction restriction { get; set; }

        /// <summary>Finds the attribute's text under its name or an obsolete name.</summary>
        protected bool TryGetValueFromBagAsString(IUxmlAttributes bag, CreationContext cc, out string value)
        {
            // The cc argument is ignored in this stub, so only the bag is consulted; Unity also
            // checks the creation context for template attribute overrides before reading the bag.
            value = null;
            if (bag == null || string.IsNullOrEmpty(name)) return false;
            if (bag.TryGetAttributeValue(name, out value)) return true;
            foreach (var old in obsoleteNames ?? Array.Empty<string>())
            {
                if (bag.TryGetAttributeValue(old, out value)) return true;
            }
            return false;
        }

        protected T GetValueFromBag<T>(IUxmlAttributes bag, CreationContext cc, Func<string, T, T> converterFunc, T defaultValue)
        {
            return TryGetValueFromBagAsString(bag, cc, out var s) ? converterFunc(s, defaultValue) : defaultValue;
        }

        protected bool TryGetValueFromBag<T>(IUxmlAttributes bag, CreationContext cc, Func<string, T, T> converterFunc, T defaultValue, ref T value)
        {
            if (!TryGetValueFromBagAsString(bag, cc, out var s)) return false;
            value = converterFunc(s, defaultValue);
            return true;
        }
    }

    /// <summary>A typed UXML attribute with a default value.</summary>
    public abstract class TypedUxmlAttributeDescription<T> : UxmlAttributeDescription
    {
        public T defaultValue { get; set; }
        public override string defaultValueAsString => defaultValue?.ToString();
        protected abstract T Convert(string s, T fallback);

        public T GetValueFromBag(IUxmlAttributes bag, CreationContext cc) => GetValueFromBag(bag, cc, Convert, defaultValue);
        public bool TryGetValueFromBag(IUxmlAttributes bag, CreationContext cc, ref T value) => TryGetValueFromBag(bag, cc, Convert, defaultValue, ref value);
    }

    public class UxmlStringAttributeDescription : TypedUxmlAttributeDescription<string>
    {
        public UxmlStringAttributeDescription() { type = "string"; defaultValue = string.Empty; }
        protected override string Convert(string s, string fallback) => s;
    }

    public class UxmlFloatAttributeDescription : TypedUxmlAttributeDescription<float>
    {
        public UxmlFloatAttributeDescription() { type = "float"; }
        protected override float Convert(string s, float fallback) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : fallback;
    }

    public class UxmlDoubleAttributeDescription : TypedUxmlAttributeDescription<double>
    {
        public UxmlDoubleAttributeDescription() { type = "double"; }
        protected override double Convert(string s, double fallback) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : fallback;
    }

    public class UxmlIntAttributeDescription : TypedUxmlAttributeDescription<int>
    {
        public UxmlIntAttributeDescription() { type = "int"; }
        protected override int Convert(string s, int fallback) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : fallback;
    }

    public class UxmlLongAttributeDescription : TypedUxmlAttributeDescription<long>
    {
        public UxmlLongAttributeDescription() { type = "long"; }
        protected override long Convert(string s, long fallback) => long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : fallback;
    }

    public class UxmlBoolAttributeDescription : TypedUxmlAttributeDescription<bool>
    {
        public UxmlBoolAttributeDescription() { type = "boolean"; }
        protected override bool Convert(string s, bool fallback) => bool.TryParse(s, out var v) ? v : fallback;
    }

    public class UxmlColorAttributeDescription : TypedUxmlAttributeDescription<Color>
    {
        public UxmlColorAttributeDescription() { type = "string"; }
        /// <summary>
        /// This stub accepts only six or eight hex digits, with or without a leading '#', and
        /// returns the fallback for anything else, unlike Unity, which parses through
        /// ColorUtility.TryParseHtmlString and so also takes short hex forms and color names; six
        /// digits get an opaque alpha, so "FF8000" becomes 0xFF8000FF and gives r 1, g 128/255
        /// (about 0.502), b 0, a 1.
        /// </summary>
        protected override Color Convert(string s, Color fallback)
        {
            s = s?.Trim().TrimStart('#');
            if (string.IsNullOrEmpty(s) || (s.Length != 6 && s.Length != 8)) return fallback;
            if (!uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v)) return fallback;
            if (s.Length == 6) v = (v << 8) | 0xFF;
            return new Color(((v >> 24) & 0xFF) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
        }
    }

    public class UxmlEnumAttributeDescription<T> : TypedUxmlAttributeDescription<T> where T : struct, IConvertible
    {
        public UxmlEnumAttributeDescription()
        {
            if (!typeof(T).IsEnum) throw new ArgumentException("T must be an enumerated type");
            type = "string";
            defaultValue = new T();
            restriction = new UxmlEnumeration { values = Enum.GetNames(typeof(T)) };
        }

        protected override T Convert(string s, T fallback) => Enum.TryParse(s, true, out T v) ? v : fallback;
    }

    /// <summary>The attributes and children one kind of UXML element accepts, and the code that applies them.</summary>
    public abstract class UxmlTraits
    {
        protected UxmlTraits() { canHaveAnyAttribute = true; }

        public bool canHaveAnyAttribute { get; protected set; }

        public virtual IEnumerable<UxmlAttributeDescription> uxmlAttributesDescription
        {
            get
            {
                foreach (var field in GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                {
                    if (field.GetValue(this) is UxmlAttributeDescription d) yield return d;
                }
            }
        }

        public virtual IEnumerable<UxmlChildElementDescription> uxmlChildElementsDescription { get { yield break; } }

        public virtual void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc) { }
    }

    public interface IUxmlFactory
    {
        string uxmlName { get; }
        string uxmlNamespace { get; }
        string uxmlQualifiedName { get; }
        bool canHaveAnyAttribute { get; }
        IEnumerable<UxmlAttributeDescription> uxmlAttributesDescription { get; }
        IEnumerable<UxmlChildElementDescription> uxmlChildElementsDescription { get; }
        string substituteForTypeName { get; }
        string substituteForTypeNamespace { get; }
        string substituteForTypeQualifiedName { get; }
        bool AcceptsAttributeBag(IUxmlAttributes bag, CreationContext cc);
        VisualElement Create(IUxmlAttributes bag, CreationContext cc);
    }

    /// <summary>Makes an element of type TCreatedType and applies its traits.</summary>
    public class UxmlFactory<TCreatedType, TTraits> : IUxmlFactory where TCreatedType : VisualElement, new() where TTraits : UxmlTraits, new()
    {
        protected TTraits m_Traits = new TTraits();

        public virtual string uxmlName => typeof(TCreatedType).Name;
        public virtual string uxmlNamespace => typeof(TCreatedType).Namespace ?? string.Empty;
        public virtual string uxmlQualifiedName => typeof(TCreatedType).FullName;
        public bool canHaveAnyAttribute => m_Traits.canHaveAnyAttribute;
        public virtual IEnumerable<UxmlAttributeDescription> uxmlAttributesDescription => m_Traits.uxmlAttributesDescription;
        public virtual IEnumerable<UxmlChildElementDescription> uxmlChildElementsDescription => m_Traits.uxmlChildElementsDescription;
        public virtual string substituteForTypeName => typeof(TCreatedType) == typeof(VisualElement) ? string.Empty : nameof(VisualElement);
        public virtual string substituteForTypeNamespace => typeof(TCreatedType) == typeof(VisualElement) ? string.Empty : typeof(VisualElement).Namespace;
        public virtual string substituteForTypeQualifiedName => typeof(TCreatedType) == typeof(VisualElement) ? string.Empty : typeof(VisualElement).FullName;
        public virtual bool AcceptsAttributeBag(IUxmlAttributes bag, CreationContext cc) => true;

        public virtual VisualElement Create(IUxmlAttributes bag, CreationContext cc)
        {
            var ve = new TCreatedType();
            m_Traits.Init(ve, bag, cc);
            return ve;
        }
    }

    public class UxmlFactory<TCreatedType> : UxmlFactory<TCreatedType, VisualElement.UxmlTraits> where TCreatedType : VisualElement, new() { }

    public partial class VisualElement
    {
        public class UxmlFactory : UxmlFactory<VisualElement, UxmlTraits> { }

        /// <summary>The attributes every element has: name, picking mode, tooltip, focus, classes, inline display and visibility.</summary>
        public class UxmlTraits : UnityEngine.UIElements.UxmlTraits
        {
            protected UxmlStringAttributeDescription m_Name = new UxmlStringAttributeDescription { name = "name" };
            protected UxmlStringAttributeDescription m_ViewDataKey = new UxmlStringAttributeDescription { name = "view-data-key" };
            protected UxmlEnumAttributeDescription<PickingMode> m_PickingMode = new UxmlEnumAttributeDescription<PickingMode> { name = "picking-mode" };
            protected UxmlStringAttributeDescription m_Tooltip = new UxmlStringAttributeDescription { name = "tooltip" };
            protected UxmlIntAttributeDescription m_TabIndex = new UxmlIntAttributeDescription { name = "tabindex", defaultValue = 0 };
            protected UxmlBoolAttributeDescription focusable = new UxmlBoolAttributeDescription { name = "focusable", defaultValue = false };
            protected UxmlStringAttributeDescription m_Class = new UxmlStringAttributeDescription { name = "class" };
            protected UxmlStringAttributeDescription m_Style = new UxmlStringAttributeDescription { name = "style" };

            public override IEnumerable<UxmlChildElementDescription> uxmlChildElementsDescription
            {
                get { yield return new UxmlChildElementDescription(typeof(VisualElement)); }
            }

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);
                if (ve == null) throw new ArgumentNullException(nameof(ve));
                ve.name = m_Name.GetValueFromBag(bag, cc);
                ve.viewDataKey = m_ViewDataKey.GetValueFromBag(bag, cc);
                ve.pickingMode = m_PickingMode.GetValueFromBag(bag, cc);
                ve.tooltip = m_Tooltip.GetValueFromBag(bag, cc);
                ve.tabIndex = m_TabIndex.GetValueFromBag(bag, cc);
                // Without the attribute the element keeps its own default: fields and buttons are focusable.
                bool isFocusable = ve.focusable;
                if (focusable.TryGetValueFromBag(bag, cc, ref isFocusable)) ve.focusable = isFocusable;
                var classes = m_Class.GetValueFromBag(bag, cc);
                if (!string.IsNullOrEmpty(classes))
                {
                    foreach (var c in classes.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) ve.AddToClassList(c);
                }
                // Of the inline style, only "display: none" and "visibility: hidden" are read: the element starts hidden.
                var inline = m_Style.GetValueFromBag(bag, cc)?.Replace(" ", "");
                if (inline != null && inline.Contains("display:none")) ve.style.display = DisplayStyle.None;
                if (inline != null && inline.Contains("visibility:hidden")) ve.style.visibility = Visibility.Hidden;
            }
        }
    }
}
