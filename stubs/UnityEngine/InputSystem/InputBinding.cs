// Stand-in for the Input System package (UnityEngine.InputSystem): bindings, kept as data.
using System;

namespace UnityEngine.InputSystem
{
    /// <summary>A binding of an action to a control path, kept as data; overrides are kept beside the path.</summary>
    [Serializable]
    public struct InputBinding : IEquatable<InputBinding>
    {
        public const char Separator = ';';

        [SerializeField] private string m_Name;
        [SerializeField] private string m_Id;
        [SerializeField] private string m_Path;
        [SerializeField] private string m_Interactions;
        [SerializeField] private string m_Processors;
        [SerializeField] private string m_Groups;
        [SerializeField] private string m_Action;
        [SerializeField] private bool m_IsComposite;
        [SerializeField] private bool m_IsPartOfComposite;
        private string m_OverridePath;
        private string m_OverrideInteractions;
        private string m_OverrideProcessors;

        public InputBinding(string path, string action = null, string groups = null, string processors = null,
            string interactions = null, string name = null)
        {
            m_Path = path;
            m_Action = action;
            m_Groups = groups;
            m_Processors = processors;
            m_Interactions = interactions;
            m_Name = name;
            m_Id = null;
            m_IsComposite = false;
            m_IsPartOfComposite = false;
            m_OverridePath = null;
            m_OverrideInteractions = null;
            m_OverrideProcessors = null;
        }

        public string name
        {
            get => m_Name;
            set => m_Name = value;
        }

        public Guid id
        {
            get => string.IsNullOrEmpty(m_Id) ? Guid.Empty : new Guid(m_Id);
            set => m_Id = value == Guid.Empty ? null : value.ToString();
        }

        public string path
        {
            get => m_Path;
            set => m_Path = value;
        }

        public string overridePath
        {
            get => m_OverridePath;
            set => m_OverridePath = value;
        }

        public string effectivePath => m_OverridePath ?? m_Path;

        public string interactions
        {
            get => m_Interactions;
            set => m_Interactions = value;
        }

        public string overrideInteractions
        {
            get => m_OverrideInteractions;
            set => m_OverrideInteractions = value;
        }

        public string effectiveInteractions => m_OverrideInteractions ?? m_Interactions;

        public string processors
        {
            get => m_Processors;
            set => m_Processors = value;
        }

        public string overrideProcessors
        {
            get => m_OverrideProcessors;
            set => m_OverrideProcessors = value;
        }

        public string effectiveProcessors => m_OverrideProcessors ?? m_Processors;

        public string groups
        {
            get => m_Groups;
            set => m_Groups = value;
        }

        public string action
        {
            get => m_Action;
            set => m_Action = value;
        }

        public bool isComposite
        {
            get => m_IsComposite;
            set => m_IsComposite = value;
        }

        public bool isPartOfComposite
        {
            get => m_IsPartOfComposite;
            set => m_IsPartOfComposite = value;
        }

        public bool hasOverrides => m_OverridePath != null || m_OverrideInteractions != null || m_OverrideProcessors != null;

        /// <summary>A mask matching bindings in the given group.</summary>
        public static InputBinding MaskByGroup(string group) => new InputBinding { groups = group };

        public static InputBinding MaskByGroups(params string[] groups) => new InputBinding { groups = string.Join(Separator.ToString(), groups) };

        /// <summary>True when every field set on this mask equals that field of <paramref name="binding"/>.</summary>
        public bool Matches(InputBinding binding)
        {
            if (m_Name != null && !string.Equals(m_Name, binding.m_Name, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (m_Path != null && !string.Equals(m_Path, binding.m_Path, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(m_Path, binding.effectivePath, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (m_Action != null && !string.Equals(m_Action, binding.m_Action, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (m_Id != null && id != binding.id)
            {
                return false;
            }
            if (m_Groups != null)
            {
                // Every group of the mask must appear in the binding's groups here, so a mask of
                // Keyboard;Gamepad rejects a binding in Keyboard alone; the real package accepts a
                // binding that shares at least one group with the mask.
                var theirs = (binding.m_Groups ?? string.Empty).Split(Separator);
                foreach (var group in m_Groups.Split(Separator))
                {
                    if (Array.FindIndex(theirs, g => string.Equals(g, group, StringComparison.OrdinalIgnoreCase)) < 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public string ToDisplayString(DisplayStringOptions options = default, InputControl control = null)
        {
            return ToDisplayString(out _, out _, options, control);
        }

        public string ToDisplayString(out string deviceLayoutName, out string controlPath, DisplayStringOptions options = default, InputControl control = null)
        {
            // Only IgnoreBindingOverrides and DontOmitDevice are read; DontUseShortDisplayNames
            // and DontIncludeInteractions change nothing here and interaction names are never
            // added, whereas the real package words composites part by part and can put
            // interaction names into the text.
            var pathToShow = (options & DisplayStringOptions.IgnoreBindingOverrides) != 0 ? m_Path : effectivePath;
            return InputControlPath.ToHumanReadableString(pathToShow, out deviceLayoutName, out controlPath,
                (options & DisplayStringOptions.DontOmitDevice) != 0 ? InputControlPath.HumanReadableStringOptions.None : InputControlPath.HumanReadableStringOptions.OmitDevice,
                control);
        }

        public bool Equals(InputBinding other)
        {
            return string.Equals(effectivePath, other.effectivePath, StringComparison.OrdinalIgnoreCase)
                && string.Equals(effectiveInteractions, other.effectiveInteractions, StringComparison.OrdinalIgnoreCase)
                && string.Equals(effectiveProcessors, other.effectiveProcessors, StringComparison.OrdinalIgnoreCase)
                && string.Equals(m_Groups, other.m_Groups, StringComparison.OrdinalIgnoreCase)
                && string.Equals(m_Action, other.m_Action, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj) => obj is InputBinding other && Equals(other);

        public override int GetHashCode() => (effectivePath ?? string.Empty).ToLowerInvariant().GetHashCode();

        public static bool operator ==(InputBinding left, InputBinding right) => left.Equals(right);

        public static bool operator !=(InputBinding left, InputBinding right) => !left.Equals(right);

        public override string ToString()
        {
            var text = string.IsNullOrEmpty(m_Action) ? string.Empty : m_Action + ":";
            text += effectivePath;
            if (!string.IsNullOrEmpty(m_Groups))
            {
                text += $"[{m_Groups}]";
            }
            return text;
        }

        /// <summary>How <see cref="ToDisplayString(DisplayStringOptions, InputControl)"/> words a binding.</summary>
        [Flags]
        public enum DisplayStringOptions
        {
            DontUseShortDisplayNames = 1 << 0,
            DontOmitDevice = 1 << 1,
            DontIncludeInteractions = 1 << 2,
            IgnoreBindingOverrides = 1 << 3
        }
    }
}
