// Stand-in for the Localization package's Smart Format (UnityEngine.Localization.SmartFormat, .PersistentVariables): placeholder formatting and persistent variables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.Localization.SmartFormat.Core.Extensions;
using UnityEngine.Localization.SmartFormat.PersistentVariables;

namespace UnityEngine.Localization.SmartFormat.Core.Extensions
{
    /// <summary>A source of values for named placeholders.</summary>
    public interface ISource
    {
    }

    /// <summary>What a source is asked to resolve.</summary>
    public interface ISelectorInfo
    {
        string SelectorText { get; }
        object CurrentValue { get; }
    }
}

namespace UnityEngine.Localization.SmartFormat
{
    /// <summary>
    /// Formats strings with placeholders: "{0}" and "{0:N2}" take the arguments by index, "{name}" and "{name.sub}" take
    /// local variables, then the global persistent variables, then a member of the first argument. Unknown
    /// placeholders stay as written. (Smart Format's conditional and plural syntax is not interpreted.)
    /// </summary>
    public class SmartFormatter
    {
        /// <summary>
        /// Only an index or name with an optional format after a colon matches, so alignment such
        /// as "{0,5}" and nested braces stay as written, where the package's formatter would handle
        /// them.
        /// </summary>
        private static readonly Regex s_Placeholder = new Regex(@"\{(?<path>[A-Za-z0-9_][A-Za-z0-9_.\-]*)(?::(?<format>[^{}]*))?\}", RegexOptions.Compiled);

        public List<ISource> SourceExtensions { get; } = new List<ISource>();

        public T GetSourceExtension<T>() where T : class, ISource => SourceExtensions.OfType<T>().FirstOrDefault();

        public void AddExtensions(params ISource[] sourceExtensions) => SourceExtensions.AddRange(sourceExtensions);

        public string Format(string format, params object[] args) => Format(null, format, args);

        public string Format(IFormatProvider provider, string format, params object[] args) => FormatTokens(provider, format, args, null, this);

        internal static string FormatTokens(IFormatProvider provider, string format, IList<object> args, IVariableGroup localVariables, SmartFormatter formatter = null)
        {
            if (string.IsNullOrEmpty(format) || format.IndexOf('{') < 0)
            {
                return format;
            }
            formatter = formatter ?? Settings.LocalizationSettings.StringDatabase.SmartFormatter;
            provider = provider ?? CultureInfo.CurrentCulture;
            return s_Placeholder.Replace(format, match =>
            {
                var path = match.Groups["path"].Value;
                var itemFormat = match.Groups["format"].Success ? match.Groups["format"].Value : null;
                return TryResolve(path, args, localVariables, formatter, out var value)
                    ? FormatValue(value, itemFormat, provider)
                    : match.Value;
            });
        }

        private static bool TryResolve(string path, IList<object> args, IVariableGroup localVariables, SmartFormatter formatter, out object value)
        {
            value = null;
            var parts = path.Split('.');
            var first = parts[0];
            if (int.TryParse(first, NumberStyles.None, CultureInfo.InvariantCulture, out var index))
            {
                if (args == null || index >= args.Count)
                {
                    return false;
                }
                value = args[index];
            }
            else if (localVariables != null && localVariables.TryGetValue(first, out var localVariable))
            {
                value = localVariable.GetSourceValue(null);
            }
            else if (TryGlobal(first, formatter, out var globalVariable))
            {
                value = globalVariable;
            }
            else if (args != null && args.Count > 0 && TryMember(args[0], first, out var member))
            {
                value = member;
            }
            else
            {
                return false;
            }
            for (var i = 1; i < parts.Length; ++i)
            {
                if (!TryMember(value, parts[i], out value))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool TryGlobal(string name, SmartFormatter formatter, out object value)
        {
            value = null;
            var source = formatter?.GetSourceExtension<PersistentVariablesSource>();
            if (source == null)
            {
                return false;
            }
            if (source.TryGetValue(name, out var group))
            {
                value = group;
                return true;
            }
            return false;
        }

        private static bool TryMember(object target, string name, out object value)
        {
            value = null;
            switch (target)
            {
                case null:
                    return false;
                case IVariableGroup group:
                    if (group.TryGetValue(name, out var variable))
                    {
                        value = variable.GetSourceValue(null);
                        return true;
                    }
                    return false;
                case IDictionary dictionary:
                    if (dictionary.Contains(name))
                    {
                        value = dictionary[name];
                        return true;
                    }
                    return false;
            }
            var type = target.GetType();
            var property = type.GetProperty(name);
            if (property != null && property.GetIndexParameters().Length == 0)
            {
                value = property.GetValue(target);
                return true;
            }
            var field = type.GetField(name);
            if (field != null)
            {
                value = field.GetValue(target);
                return true;
            }
            return false;
        }

        private static string FormatValue(object value, string format, IFormatProvider provider)
        {
            if (value is IVariable variable)
            {
                value = variable.GetSourceValue(null);
            }
            if (value is IFormattable formattable)
            {
                try
                {
                    return formattable.ToString(format, provider);
                }
                catch (FormatException)
                {
                    return formattable.ToString(null, provider);
                }
            }
            return value?.ToString() ?? string.Empty;
        }
    }

    /// <summary>The default formatter, as the Localization settings hold it.</summary>
    public static class Smart
    {
        public static SmartFormatter Default
        {
            get => Settings.LocalizationSettings.StringDatabase.SmartFormatter;
            set => Settings.LocalizationSettings.StringDatabase.SmartFormatter = value;
        }

        public static string Format(string format, params object[] args) => Default.Format(format, args);

        public static string Format(IFormatProvider provider, string format, params object[] args) => Default.Format(provider, format, args);
    }
}

namespace UnityEngine.Localization.SmartFormat.PersistentVariables
{
    /// <summary>A value that placeholders can read.</summary>
    public interface IVariable
    {
        object GetSourceValue(ISelectorInfo selector);
    }

    /// <summary>A variable that reports changes of its value.</summary>
    public interface IVariableValueChanged : IVariable
    {
        event Action<IVariable> ValueChanged;
    }

    /// <summary>A named set of variables.</summary>
    public interface IVariableGroup
    {
        bool TryGetValue(string key, out IVariable value);
    }

    /// <summary>A variable of one type; setting <see cref="Value"/> raises <see cref="ValueChanged"/>.</summary>
    [Serializable]
    public class Variable<T> : IVariableValueChanged
    {
        [SerializeField] private T m_Value;

        public event Action<IVariable> ValueChanged;

        public T Value
        {
            get => m_Value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(m_Value, value))
                {
                    return;
                }
                m_Value = value;
                ValueChanged?.Invoke(this);
            }
        }

        public object GetSourceValue(ISelectorInfo selector) => Value;

        public override string ToString() => Value?.ToString() ?? string.Empty;
    }

    /// <summary>A string variable.</summary>
    [Serializable]
    public class StringVariable : Variable<string>
    {
    }

    /// <summary>An int variable.</summary>
    [Serializable]
    public class IntVariable : Variable<int>
    {
    }

    /// <summary>A long variable.</summary>
    [Serializable]
    public class LongVariable : Variable<long>
    {
    }

    /// <summary>A float variable.</summary>
    [Serializable]
    public class FloatVariable : Variable<float>
    {
    }

    /// <summary>A double variable.</summary>
    [Serializable]
    public class DoubleVariable : Variable<double>
    {
    }

    /// <summary>A bool variable.</summary>
    [Serializable]
    public class BoolVariable : Variable<bool>
    {
    }

    /// <summary>A variable holding an engine object.</summary>
    [Serializable]
    public class ObjectVariable : Variable<Object>
    {
    }

    /// <summary>A variable that holds another group of variables.</summary>
    [Serializable]
    public class NestedVariablesGroup : Variable<VariablesGroupAsset>, IVariableGroup
    {
        public bool TryGetValue(string key, out IVariable value)
        {
            if (Value != null)
            {
                return Value.TryGetValue(key, out value);
            }
            value = null;
            return false;
        }
    }

    /// <summary>An asset holding named variables.</summary>
    public class VariablesGroupAsset : ScriptableObject, IVariableGroup, IVariable, IDictionary<string, IVariable>
    {
        private readonly Dictionary<string, IVariable> m_Variables = new Dictionary<string, IVariable>();

        public IVariable this[string name]
        {
            get => m_Variables[name];
            set => m_Variables[name] = value;
        }

        public ICollection<string> Keys => m_Variables.Keys;
        public ICollection<IVariable> Values => m_Variables.Values;
        public int Count => m_Variables.Count;
        public bool IsReadOnly => false;

        public object GetSourceValue(ISelectorInfo selector) => this;

        public bool TryGetValue(string name, out IVariable value) => m_Variables.TryGetValue(name, out value);

        public void Add(string name, IVariable variable) => m_Variables.Add(name, variable);

        public void Add(KeyValuePair<string, IVariable> item) => m_Variables.Add(item.Key, item.Value);

        public bool ContainsKey(string name) => m_Variables.ContainsKey(name);

        public bool Contains(KeyValuePair<string, IVariable> item) => m_Variables.TryGetValue(item.Key, out var value) && value == item.Value;

        public bool Remove(string name) => m_Variables.Remove(name);

        public bool Remove(KeyValuePair<string, IVariable> item) => Contains(item) && m_Variables.Remove(item.Key);

        public void Clear() => m_Variables.Clear();

        public void CopyTo(KeyValuePair<string, IVariable>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, IVariable>>)m_Variables).CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<string, IVariable>> GetEnumerator() => m_Variables.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// The global variable groups, by name, that placeholders can read ("{global.score}"). It stands in
    /// the SmartFormat.Extensions source of the same name; it starts empty, as there are no group assets.
    /// </summary>
    public class PersistentVariablesSource : ISource, IDictionary<string, VariablesGroupAsset>
    {
        private readonly Dictionary<string, VariablesGroupAsset> m_Groups = new Dictionary<string, VariablesGroupAsset>();

        public PersistentVariablesSource(SmartFormatter formatter = null)
        {
        }

        public VariablesGroupAsset this[string name]
        {
            get => m_Groups[name];
            set => m_Groups[name] = value;
        }

        public ICollection<string> Keys => m_Groups.Keys;
        public ICollection<VariablesGroupAsset> Values => m_Groups.Values;
        public int Count => m_Groups.Count;
        public bool IsReadOnly => false;

        public bool TryGetValue(string name, out VariablesGroupAsset value) => m_Groups.TryGetValue(name, out value);

        public void Add(string name, VariablesGroupAsset group) => m_Groups.Add(name, group);

        public void Add(KeyValuePair<string, VariablesGroupAsset> item) => m_Groups.Add(item.Key, item.Value);

        public bool ContainsKey(string name) => m_Groups.ContainsKey(name);

        public bool Contains(KeyValuePair<string, VariablesGroupAsset> item) => m_Groups.TryGetValue(item.Key, out var value) && value == item.Value;

        public bool Remove(string name) => m_Groups.Remove(name);

        public bool Remove(KeyValuePair<string, VariablesGroupAsset> item) => Contains(item) && m_Groups.Remove(item.Key);

        public void Clear() => m_Groups.Clear();

        public void CopyTo(KeyValuePair<string, VariablesGroupAsset>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, VariablesGroupAsset>>)m_Groups).CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<string, VariablesGroupAsset>> GetEnumerator() => m_Groups.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
