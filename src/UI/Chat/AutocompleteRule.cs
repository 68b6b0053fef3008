using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.UIElements;

namespace UI.Chat
{
    /// <summary>
    /// Completes the word being typed into one of a list of words: once the last word of the text
    /// has at least the minimum length and starts one of the words (case aside), Tab replaces it
    /// with that word, provided the given milliseconds have passed since the last keystroke.
    /// </summary>
    public class AutocompleteRule
    {
        public List<string> words;
        public int minimumLength;
        public long delayMilliseconds;

        /// <summary>
        /// When the text last changed, in UTC ticks.
        /// </summary>
        public long lastChangeTicks;

        public AutocompleteRule(List<string> words, int minimumLength, long delayMilliseconds)
        {
            this.words = words ?? new List<string>();
            this.minimumLength = minimumLength;
            this.delayMilliseconds = delayMilliseconds;
        }

        public void TextChanged()
        {
            lastChangeTicks = DateTime.UtcNow.Ticks;
        }

        /// <summary>
        /// The text with its last word completed, or false when the word is too short, matches
        /// no longer word, or the delay since the last keystroke has not passed.
        /// </summary>
        public bool TryComplete(string text, out string completed)
        {
            completed = text;
            if (string.IsNullOrEmpty(text))
                return false;
            if ((DateTime.UtcNow.Ticks - lastChangeTicks) / TimeSpan.TicksPerMillisecond < delayMilliseconds)
                return false;

            int start = text.LastIndexOf(' ') + 1;
            string word = text.Substring(start);
            if (word.Length < minimumLength)
                return false;

            foreach (string candidate in words)
            {
                if (candidate != null && candidate.Length > word.Length
                    && candidate.StartsWith(word, StringComparison.OrdinalIgnoreCase))
                {
                    completed = text.Substring(0, start) + candidate;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// The kind of rule a chat entry field holds; a field keeps one rule of each kind.
    /// </summary>
    public sealed class ChatField
    {
        private ChatField()
        {
        }
    }

    /// <summary>
    /// Text-entry rules attached to a TextField.
    /// </summary>
    public static class TextFieldRuleExtensions
    {
        public static readonly ConditionalWeakTable<TextField, Dictionary<Type, AutocompleteRule>> _rules =
            new ConditionalWeakTable<TextField, Dictionary<Type, AutocompleteRule>>();

        /// <summary>
        /// Attaches the rule as the field's rule of kind T, replacing an earlier rule of that kind:
        /// typing restarts the rule's delay and Tab completes the last word.
        /// </summary>
        public static void AddRule<T>(this TextField field, AutocompleteRule rule)
        {
            Dictionary<Type, AutocompleteRule> rules = _rules.GetOrCreateValue(field);
            bool firstRule = rules.Count == 0;
            rules[typeof(T)] = rule;

            if (!firstRule)
                return;

            field.RegisterCallback<ChangeEvent<string>>(evt =>
            {
                foreach (AutocompleteRule r in rules.Values)
                    r.TextChanged();
            });
            field.RegisterCallback<KeyDownEvent>(evt =>
            {
                if (evt.character != '\t')
                    return;
                foreach (AutocompleteRule r in rules.Values)
                {
                    if (r.TryComplete(field.value, out string completed))
                    {
                        field.value = completed;
                        evt.StopPropagation();
                        return;
                    }
                }
            }, TrickleDown.TrickleDown);
        }
    }
}
