// Stand-in for the Input System package (UnityEngine.InputSystem): binding overrides and interactive rebinding, on bindings kept as data.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace UnityEngine.InputSystem
{
    /// <summary>Binding lookups, overrides (kept beside each binding's path) and interactive rebinding.</summary>
    public static class InputActionRebindingExtensions
    {
        public static int GetBindingIndex(this InputAction action, InputBinding bindingMask)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            for (var i = 0; i < action.BindingCount; ++i)
            {
                if (bindingMask.Matches(action.GetBindingInternal(i)))
                {
                    return i;
                }
            }
            return -1;
        }

        public static int GetBindingIndex(this InputAction action, string group = null, string path = null)
        {
            return action.GetBindingIndex(new InputBinding { groups = group, path = path });
        }

        public static int GetBindingIndexForControl(this InputAction action, InputControl control)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            for (var i = 0; i < action.BindingCount; ++i)
            {
                if (InputControlPath.Matches(action.GetBindingInternal(i).effectivePath, control))
                {
                    return i;
                }
            }
            return -1;
        }

        public static InputBinding? GetBindingForControl(this InputAction action, InputControl control)
        {
            var index = action.GetBindingIndexForControl(control);
            return index < 0 ? (InputBinding?)null : action.GetBindingInternal(index);
        }

        public static string GetBindingDisplayString(this InputAction action, InputBinding.DisplayStringOptions options = default, string group = null)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            var mask = group != null ? InputBinding.MaskByGroup(group) : default;
            return GetBindingDisplayString(action, mask, options);
        }

        public static string GetBindingDisplayString(this InputAction action, InputBinding bindingMask, InputBinding.DisplayStringOptions options = default)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            var parts = new List<string>();
            for (var i = 0; i < action.BindingCount; ++i)
            {
                var binding = action.GetBindingInternal(i);
                if (binding.isPartOfComposite || !bindingMask.Matches(binding))
                {
                    continue;
                }
                var text = action.GetBindingDisplayString(i, options);
                if (!string.IsNullOrEmpty(text))
                {
                    parts.Add(text);
                }
            }
            return string.Join(" | ", parts);
        }

        public static string GetBindingDisplayString(this InputAction action, int bindingIndex, InputBinding.DisplayStringOptions options = default)
        {
            return action.GetBindingDisplayString(bindingIndex, out _, out _, options);
        }

        public static string GetBindingDisplayString(this InputAction action, int bindingIndex, out string deviceLayoutName, out string controlPath,
            InputBinding.DisplayStringOptions options = default)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            deviceLayoutName = null;
            controlPath = null;
            var binding = action.GetBindingInternal(bindingIndex);
            if (!binding.isComposite)
            {
                return binding.ToDisplayString(out deviceLayoutName, out controlPath, options);
            }
            var parts = new List<string>();
            for (var i = bindingIndex + 1; i < action.BindingCount && action.GetBindingInternal(i).isPartOfComposite; ++i)
            {
                parts.Add(action.GetBindingInternal(i).ToDisplayString(options));
            }
            return string.Join("/", parts);
        }

        public static void ApplyBindingOverride(this InputAction action, string newPath, string group = null, string path = null)
        {
            action.ApplyBindingOverride(new InputBinding { overridePath = newPath, groups = group, path = path });
        }

        /// <summary>
        /// Only the first binding the mask matches gets the override in this stub, unlike Unity,
        /// which applies it to every binding the mask matches.
        /// </summary>
        public static void ApplyBindingOverride(this InputAction action, InputBinding bindingOverride)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            var mask = bindingOverride;
            mask.overridePath = null;
            mask.overrideInteractions = null;
            mask.overrideProcessors = null;
            for (var i = 0; i < action.BindingCount; ++i)
            {
                if (mask.Matches(action.GetBindingInternal(i)))
                {
                    action.ApplyBindingOverride(i, bindingOverride);
                    return;
                }
            }
        }

        public static void ApplyBindingOverride(this InputAction action, int bindingIndex, InputBinding bindingOverride)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            var binding = action.GetBindingInternal(bindingIndex);
            binding.overridePath = bindingOverride.overridePath;
            binding.overrideInteractions = bindingOverride.overrideInteractions;
            binding.overrideProcessors = bindingOverride.overrideProcessors;
            action.SetBindingInternal(bindingIndex, binding);
            InputSystem.NotifyActionChange(action, InputActionChange.BoundControlsChanged);
        }

        public static void ApplyBindingOverride(this InputAction action, int bindingIndex, string path)
        {
            action.ApplyBindingOverride(bindingIndex, new InputBinding { overridePath = path });
        }

        public static void ApplyBindingOverride(this InputActionMap actionMap, InputBinding bindingOverride)
        {
            foreach (var action in actionMap.actions)
            {
                action.ApplyBindingOverride(bindingOverride);
            }
        }

        public static void RemoveBindingOverride(this InputAction action, int bindingIndex)
        {
            action.ApplyBindingOverride(bindingIndex, default(InputBinding));
        }

        public static void RemoveBindingOverride(this InputAction action, InputBinding bindingMask)
        {
            var index = action.GetBindingIndex(bindingMask);
            if (index >= 0)
            {
                action.RemoveBindingOverride(index);
            }
        }

        public static void RemoveAllBindingOverrides(this InputAction action)
        {
            for (var i = 0; i < action.BindingCount; ++i)
            {
                action.RemoveBindingOverride(i);
            }
        }

        public static void RemoveAllBindingOverrides(this IInputActionCollection2 actions)
        {
            foreach (var action in actions)
            {
                action.RemoveAllBindingOverrides();
            }
        }

        /// <summary>The overrides as JSON: {"bindings":[{"action":"Map/Action","id":...,"path":...,"interactions":...,"processors":...}]}.</summary>
        public static string SaveBindingOverridesAsJson(this IInputActionCollection2 actions)
        {
            var list = new JArray();
            foreach (var action in actions)
            {
                AddOverrides(action, list);
            }
            return new JObject { ["bindings"] = list }.ToString(Newtonsoft.Json.Formatting.None);
        }

        public static string SaveBindingOverridesAsJson(this InputAction action)
        {
            var list = new JArray();
            AddOverrides(action, list);
            return new JObject { ["bindings"] = list }.ToString(Newtonsoft.Json.Formatting.None);
        }

        private static void AddOverrides(InputAction action, JArray list)
        {
            for (var i = 0; i < action.BindingCount; ++i)
            {
                var binding = action.GetBindingInternal(i);
                if (!binding.hasOverrides)
                {
                    continue;
                }
                list.Add(new JObject
                {
                    ["action"] = action.ToString(),
                    ["id"] = binding.id.ToString(),
                    ["path"] = binding.overridePath ?? string.Empty,
                    ["interactions"] = binding.overrideInteractions ?? string.Empty,
                    ["processors"] = binding.overrideProcessors ?? string.Empty
                });
            }
        }

        public static void LoadBindingOverridesFromJson(this IInputActionCollection2 actions, string json, bool removeExisting = true)
        {
            if (removeExisting)
            {
                actions.RemoveAllBindingOverrides();
            }
            foreach (var action in actions)
            {
                LoadOverrides(action, json);
            }
        }

        public static void LoadBindingOverridesFromJson(this InputAction action, string json, bool removeExisting = true)
        {
            if (removeExisting)
            {
                action.RemoveAllBindingOverrides();
            }
            LoadOverrides(action, json);
        }

        private static void LoadOverrides(InputAction action, string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            foreach (var entry in JObject.Parse(json)["bindings"] ?? new JArray())
            {
                if (!Guid.TryParse((string)entry["id"] ?? string.Empty, out var id))
                {
                    continue;
                }
                for (var i = 0; i < action.BindingCount; ++i)
                {
                    if (action.GetBindingInternal(i).id != id)
                    {
                        continue;
                    }
                    action.ApplyBindingOverride(i, new InputBinding
                    {
                        overridePath = EmptyToNull((string)entry["path"]),
                        overrideInteractions = EmptyToNull((string)entry["interactions"]),
                        overrideProcessors = EmptyToNull((string)entry["processors"])
                    });
                }
            }
        }

        private static string EmptyToNull(string text) => string.IsNullOrEmpty(text) ? null : text;

        public static RebindingOperation PerformInteractiveRebinding(this InputAction action, int bindingIndex = -1)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            var operation = new RebindingOperation().WithAction(action);
            if (bindingIndex >= 0)
            {
                operation.WithTargetBinding(bindingIndex);
            }
            return operation;
        }

        /// <summary>
        /// An interactive rebind. Nothing listens to devices: once started, it waits until the example or a
        /// test calls <see cref="Actuate"/> with a control path, or <see cref="Complete"/>/<see cref="Cancel"/>.
        /// </summary>
        public sealed class RebindingOperation : IDisposable
        {
            public const float kDefaultMagnitudeThreshold = 0.2f;

            private readonly List<string> m_ExcludedPaths = new List<string>();
            private readonly List<string> m_IncludedPaths = new List<string>();
            private readonly List<string> m_CancelPaths = new List<string>();
            private Action<RebindingOperation> m_OnComplete;
            private Action<RebindingOperation> m_OnCancel;
            private Action<RebindingOperation> m_OnPotentialMatch;
            private Action<RebindingOperation, string> m_OnApplyBinding;
            private Func<InputControl, string> m_OnGeneratePath;
            private int m_TargetBindingIndex = -1;
            private string m_BindingGroup;
            private string m_SelectedPath;

            public InputAction action { get; private set; }
            public InputBinding? bindingMask { get; private set; }
            public string expectedControlType { get; private set; }
            public InputControl selectedControl { get; private set; }
            public float magnitude { get; private set; }
            public float timeout { get; private set; }
            public float matchWaitTime { get; private set; }
            public bool started { get; private set; }
            public bool completed { get; private set; }
            public bool canceled { get; private set; }
            public double startTime { get; private set; }

            private void ThrowIfStarted()
            {
                if (started)
                {
                    throw new InvalidOperationException("Cannot reconfigure rebinding while operation is in progress");
                }
            }

            public RebindingOperation WithAction(InputAction action)
            {
                ThrowIfStarted();
                this.action = action;
                return this;
            }

            public RebindingOperation WithTargetBinding(int bindingIndex)
            {
                ThrowIfStarted();
                m_TargetBindingIndex = bindingIndex;
                return this;
            }

            public RebindingOperation WithBindingMask(InputBinding? bindingMask)
            {
                this.bindingMask = bindingMask;
                return this;
            }

            public RebindingOperation WithBindingGroup(string group)
            {
                m_BindingGroup = group;
                return WithBindingMask(InputBinding.MaskByGroup(group));
            }

            public RebindingOperation WithExpectedControlType(string layoutName)
            {
                expectedControlType = layoutName;
                return this;
            }

            public RebindingOperation WithExpectedControlType(Type type) => WithExpectedControlType(type?.Name);

            public RebindingOperation WithExpectedControlType<TControl>() where TControl : InputControl => WithExpectedControlType(typeof(TControl));

            public RebindingOperation WithControlsHavingToMatchPath(string path)
            {
                m_IncludedPaths.Add(path);
                return this;
            }

            public RebindingOperation WithControlsExcluding(string path)
            {
                m_ExcludedPaths.Add(path);
                return this;
            }

            public RebindingOperation WithCancelingThrough(string binding)
            {
                m_CancelPaths.Add(binding);
                return this;
            }

            public RebindingOperation WithCancelingThrough(InputControl control) => WithCancelingThrough(control?.path);

            /// <summary>
            /// The flag is ignored in this stub, unlike Unity, which keeps the matching input from
            /// being processed further while the rebind runs.
            /// </summary>
            public RebindingOperation WithMatchingEventsBeingSuppressed(bool value = true) => this;

            /// <summary>
            /// This does nothing in this stub, unlike Unity, where it keeps the selected control's
            /// exact path instead of a generalized one.
            /// </summary>
            public RebindingOperation WithoutGeneralizingPathOfSelectedControl() => this;

            /// <summary>
            /// The group is ignored and nothing is added in this stub, unlike Unity, where the
            /// rebind adds a new binding instead of overriding an existing one.
            /// </summary>
            public RebindingOperation WithRebindAddingNewBinding(string group = null) => this;

            public RebindingOperation WithMagnitudeHavingToBeGreaterThan(float magnitude)
            {
                this.magnitude = magnitude;
                return this;
            }

            public RebindingOperation WithTimeout(float timeInSeconds)
            {
                timeout = timeInSeconds;
                return this;
            }

            public RebindingOperation OnMatchWaitForAnother(float seconds)
            {
                matchWaitTime = seconds;
                return this;
            }

            public RebindingOperation OnComplete(Action<RebindingOperation> callback)
            {
                m_OnComplete = callback;
                return this;
            }

            public RebindingOperation OnCancel(Action<RebindingOperation> callback)
            {
                m_OnCancel = callback;
                return this;
            }

            public RebindingOperation OnPotentialMatch(Action<RebindingOperation> callback)
            {
                m_OnPotentialMatch = callback;
                return this;
            }

            public RebindingOperation OnApplyBinding(Action<RebindingOperation, string> callback)
            {
                m_OnApplyBinding = callback;
                return this;
            }

            public RebindingOperation OnGeneratePath(Func<InputControl, string> callback)
            {
                m_OnGeneratePath = callback;
                return this;
            }

            public RebindingOperation Start()
            {
                if (started)
                {
                    return this;
                }
                if (action == null)
                {
                    throw new InvalidOperationException("Must set action to rebind with WithAction()");
                }
                if (action.enabled)
                {
                    throw new InvalidOperationException($"Cannot rebind action '{action}' while it is enabled");
                }
                started = true;
                completed = false;
                canceled = false;
                startTime = Time.realtimeSinceStartup;
                return this;
            }

            /// <summary>
            /// Stand-in entry point: the user actuated the control at <paramref name="controlPath"/>. A canceling path
            /// cancels, an excluded (or not included) path is ignored, any other completes the rebind with it.
            /// </summary>
            public bool Actuate(string controlPath, InputControl control = null)
            {
                if (!started || completed || canceled || string.IsNullOrEmpty(controlPath))
                {
                    return false;
                }
                if (m_CancelPaths.Exists(p => PathEquals(p, controlPath)))
                {
                    Cancel();
                    return false;
                }
                if (m_ExcludedPaths.Exists(p => PathEquals(p, controlPath)))
                {
                    return false;
                }
                if (m_IncludedPaths.Count > 0 && !m_IncludedPaths.Exists(p => controlPath.StartsWith(p, StringComparison.OrdinalIgnoreCase)))
                {
                    return false;
                }
                // The magnitude, timeout, match wait time and expected control type set above are
                // never read in this stub, unlike Unity, where they filter out candidate controls,
                // cancel the rebind after the timeout and delay completion after a match.
                selectedControl = control;
                m_SelectedPath = m_OnGeneratePath != null && control != null ? m_OnGeneratePath(control) : controlPath;
                // The operation completes here even when this callback is set, unless the callback
                // itself completed or canceled it, unlike Unity, which leaves completing or
                // canceling to the callback once it is installed.
                m_OnPotentialMatch?.Invoke(this);
                if (!completed && !canceled)
                {
                    Complete();
                }
                return true;
            }

            private static bool PathEquals(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

            public void Complete()
            {
                if (!started || completed || canceled)
                {
                    return;
                }
                if (m_SelectedPath != null)
                {
                    if (m_OnApplyBinding != null)
                    {
                        m_OnApplyBinding(this, m_SelectedPath);
                    }
                    else
                    {
                        var index = m_TargetBindingIndex;
                        if (index < 0 && bindingMask.HasValue)
                        {
                            index = action.GetBindingIndex(bindingMask.Value);
                        }
                        if (index < 0 && action.BindingCount > 0)
                        {
                            index = 0;
                        }
                        if (index >= 0)
                        {
                            action.ApplyBindingOverride(index, m_SelectedPath);
                        }
                    }
                }
                completed = true;
                started = false;
                m_OnComplete?.Invoke(this);
            }

            public void Cancel()
            {
                if (!started || completed || canceled)
                {
                    return;
                }
                canceled = true;
                started = false;
                m_OnCancel?.Invoke(this);
            }

            public RebindingOperation Reset()
            {
                started = false;
                completed = false;
                canceled = false;
                selectedControl = null;
                m_SelectedPath = null;
                m_ExcludedPaths.Clear();
                m_IncludedPaths.Clear();
                m_CancelPaths.Clear();
                m_OnComplete = null;
                m_OnCancel = null;
                m_OnPotentialMatch = null;
                m_OnApplyBinding = null;
                m_OnGeneratePath = null;
                m_TargetBindingIndex = -1;
                bindingMask = null;
                expectedControlType = null;
                return this;
            }

            public void Dispose()
            {
                if (started)
                {
                    Cancel();
                }
                Reset();
            }
        }
    }
}
