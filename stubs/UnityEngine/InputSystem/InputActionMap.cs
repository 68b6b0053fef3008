// Stand-in for the Input System package (UnityEngine.InputSystem): action maps and action assets, kept as data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    /// <summary>A collection of actions that can be enabled together.</summary>
    public interface IInputActionCollection : IEnumerable<InputAction>
    {
        InputBinding? bindingMask { get; set; }
        ReadOnlyArray<InputDevice>? devices { get; set; }
        ReadOnlyArray<InputControlScheme> controlSchemes { get; }
        bool Contains(InputAction action);
        void Enable();
        void Disable();
    }

    /// <summary>An action collection that can look up its actions and bindings.</summary>
    public interface IInputActionCollection2 : IInputActionCollection
    {
        IEnumerable<InputBinding> bindings { get; }
        InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false);
    }

    /// <summary>A named control scheme (binding group and the devices it wants).</summary>
    [Serializable]
    public struct InputControlScheme : IEquatable<InputControlScheme>
    {
        public InputControlScheme(string name, string bindingGroup = null)
        {
            this.name = name;
            this.bindingGroup = bindingGroup ?? name;
        }

        public string name { get; }
        public string bindingGroup { get; set; }

        /// <summary>
        /// Equality here compares names only, ignoring case; the package also compares the binding
        /// group and the device requirements.
        /// </summary>
        public bool Equals(InputControlScheme other) => string.Equals(name, other.name, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => obj is InputControlScheme other && Equals(other);

        public override int GetHashCode() => (name ?? string.Empty).ToLowerInvariant().GetHashCode();

        public override string ToString() => name;
    }

    /// <summary>A named set of actions with their bindings.</summary>
    [Serializable]
    public sealed class InputActionMap : IInputActionCollection2, ICloneable, IDisposable
    {
        internal string m_Name;
        internal Guid m_Id;
        internal InputActionAsset m_Asset;
        internal readonly List<InputAction> m_Actions = new List<InputAction>();
        private InputBinding? m_BindingMask;
        private ReadOnlyArray<InputDevice>? m_Devices;

        public InputActionMap() : this(null)
        {
        }

        public InputActionMap(string name)
        {
            m_Name = name;
            m_Id = Guid.NewGuid();
        }

        /// <summary>Every started, performed and canceled callback of the map's actions.</summary>
        public event Action<InputAction.CallbackContext> actionTriggered;

        public string name => m_Name;
        public Guid id => m_Id;
        public InputActionAsset asset => m_Asset;
        public ReadOnlyArray<InputAction> actions => new ReadOnlyArray<InputAction>(m_Actions.ToArray());
        public bool enabled => m_Actions.Count > 0 && m_Actions.Any(a => a.enabled);

        public ReadOnlyArray<InputBinding> bindings => new ReadOnlyArray<InputBinding>(m_Actions.SelectMany(a => a.m_Bindings).ToArray());

        IEnumerable<InputBinding> IInputActionCollection2.bindings => bindings;

        public ReadOnlyArray<InputControlScheme> controlSchemes => m_Asset != null ? m_Asset.controlSchemes : new ReadOnlyArray<InputControlScheme>(Array.Empty<InputControlScheme>());

        /// <summary>
        /// bindingMask and devices are only stored here, on maps and assets alike; nothing narrows
        /// the bindings or controls an action uses, as the package does.
        /// </summary>
        public InputBinding? bindingMask
        {
            get => m_BindingMask;
            set => m_BindingMask = value;
        }

        public ReadOnlyArray<InputDevice>? devices
        {
            get => m_Devices ?? m_Asset?.devices;
            set => m_Devices = value;
        }

        /// <summary>
        /// A missing action throws ArgumentException here through FindAction, where the package
        /// throws KeyNotFoundException.
        /// </summary>
        public InputAction this[string actionNameOrId] => FindAction(actionNameOrId, true);

        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            if (actionNameOrId == null)
            {
                throw new ArgumentNullException(nameof(actionNameOrId));
            }
            var found = FindActionByNameOrId(actionNameOrId);
            if (found == null && throwIfNotFound)
            {
                throw new ArgumentException($"No action '{actionNameOrId}' in '{this}'", nameof(actionNameOrId));
            }
            return found;
        }

        public InputAction FindAction(Guid id) => m_Actions.FirstOrDefault(a => a.id == id);

        internal InputAction FindActionByNameOrId(string nameOrId)
        {
            var text = nameOrId.Trim();
            if (text.StartsWith("{") && text.EndsWith("}"))
            {
                text = text.Substring(1, text.Length - 2);
            }
            var byName = m_Actions.FirstOrDefault(a => string.Equals(a.name, text, StringComparison.OrdinalIgnoreCase));
            if (byName != null)
            {
                return byName;
            }
            return Guid.TryParse(text, out var guid) ? FindAction(guid) : null;
        }

        public InputAction AddAction(string name, InputActionType type = default, string binding = null,
            string interactions = null, string processors = null, string groups = null, string expectedControlType = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("An action must have a name", nameof(name));
            }
            if (FindActionByNameOrId(name) != null)
            {
                throw new InvalidOperationException($"Cannot add action '{name}' to map '{this}': an action with that name already exists");
            }
            var action = new InputAction(name, type, null, interactions, processors, expectedControlType);
            if (!string.IsNullOrEmpty(binding))
            {
                action.AddBindingInternal(new InputBinding(binding, name, groups));
            }
            AddActionInternal(action);
            return action;
        }

        internal void AddActionInternal(InputAction action)
        {
            action.m_ActionMap = this;
            m_Actions.Add(action);
        }

        public bool Contains(InputAction action) => action != null && m_Actions.Contains(action);

        public void Enable()
        {
            foreach (var action in m_Actions)
            {
                action.Enable();
            }
            InputSystem.NotifyActionChange(this, InputActionChange.ActionMapEnabled);
        }

        public void Disable()
        {
            foreach (var action in m_Actions)
            {
                action.Disable();
            }
            InputSystem.NotifyActionChange(this, InputActionChange.ActionMapDisabled);
        }

        internal void NotifyActionTriggered(InputAction.CallbackContext context)
        {
            actionTriggered?.Invoke(context);
            m_Asset?.NotifyActionTriggered(context);
        }

        public InputActionMap Clone()
        {
            var clone = new InputActionMap(m_Name) { m_Id = m_Id };
            foreach (var action in m_Actions)
            {
                clone.AddActionInternal(action.Clone());
            }
            return clone;
        }

        object ICloneable.Clone() => Clone();

        public IEnumerator<InputAction> GetEnumerator() => m_Actions.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Does nothing here; in the package, disposing a map frees its action state.
        /// </summary>
        public void Dispose()
        {
        }

        public override string ToString()
        {
            if (m_Asset != null)
            {
                return $"{m_Asset.name}:{m_Name}";
            }
            return string.IsNullOrEmpty(m_Name) ? "<Unnamed Action Map>" : m_Name;
        }
    }

    /// <summary>
    /// An asset holding action maps and control schemes. There are no asset files: maps come from code,
    /// a test, or <see cref="FromJson"/> (the .inputactions JSON layout).
    /// </summary>
    public class InputActionAsset : ScriptableObject, IInputActionCollection2
    {
        public const string Extension = "inputactions";

        internal readonly List<InputActionMap> m_ActionMaps = new List<InputActionMap>();
        internal readonly List<InputControlScheme> m_ControlSchemes = new List<InputControlScheme>();
        private InputBinding? m_BindingMask;
        private ReadOnlyArray<InputDevice>? m_Devices;

        /// <summary>Every started, performed and canceled callback of the asset's actions (used by PlayerInput).</summary>
        internal event Action<InputAction.CallbackContext> actionTriggered;

        public ReadOnlyArray<InputActionMap> actionMaps => new ReadOnlyArray<InputActionMap>(m_ActionMaps.ToArray());
        public ReadOnlyArray<InputControlScheme> controlSchemes => new ReadOnlyArray<InputControlScheme>(m_ControlSchemes.ToArray());
        public IEnumerable<InputBinding> bindings => m_ActionMaps.SelectMany(m => m.bindings);
        public bool enabled => m_ActionMaps.Any(m => m.enabled);

        public InputBinding? bindingMask
        {
            get => m_BindingMask;
            set => m_BindingMask = value;
        }

        public ReadOnlyArray<InputDevice>? devices
        {
            get => m_Devices;
            set => m_Devices = value;
        }

        public InputAction this[string actionNameOrId] => FindAction(actionNameOrId, true) ?? throw new KeyNotFoundException(actionNameOrId);

        /// <summary>Finds "map/action", an action name (first map that has it) or an action id.</summary>
        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            if (actionNameOrId == null)
            {
                throw new ArgumentNullException(nameof(actionNameOrId));
            }
            InputAction found = null;
            var slash = actionNameOrId.IndexOf('/');
            if (slash >= 0)
            {
                var map = FindActionMap(actionNameOrId.Substring(0, slash));
                found = map?.FindActionByNameOrId(actionNameOrId.Substring(slash + 1));
            }
            else
            {
                foreach (var map in m_ActionMaps)
                {
                    found = map.FindActionByNameOrId(actionNameOrId);
                    if (found != null)
                    {
                        break;
                    }
                }
            }
            if (found == null && throwIfNotFound)
            {
                throw new ArgumentException($"No action '{actionNameOrId}' in '{this}'", nameof(actionNameOrId));
            }
            return found;
        }

        public InputAction FindAction(Guid guid)
        {
            foreach (var map in m_ActionMaps)
            {
                var action = map.FindAction(guid);
                if (action != null)
                {
                    return action;
                }
            }
            return null;
        }

        public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false)
        {
            if (nameOrId == null)
            {
                throw new ArgumentNullException(nameof(nameOrId));
            }
            var text = nameOrId.Trim('{', '}', ' ');
            var found = m_ActionMaps.FirstOrDefault(m => string.Equals(m.name, text, StringComparison.OrdinalIgnoreCase));
            if (found == null && Guid.TryParse(text, out var guid))
            {
                found = m_ActionMaps.FirstOrDefault(m => m.id == guid);
            }
            if (found == null && throwIfNotFound)
            {
                throw new ArgumentException($"Cannot find action map '{nameOrId}' in '{this}'", nameof(nameOrId));
            }
            return found;
        }

        public InputActionMap FindActionMap(Guid id) => m_ActionMaps.FirstOrDefault(m => m.id == id);

        public int FindControlSchemeIndex(string name) => m_ControlSchemes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));

        public InputControlScheme? FindControlScheme(string name)
        {
            var index = FindControlSchemeIndex(name);
            return index < 0 ? (InputControlScheme?)null : m_ControlSchemes[index];
        }

        public InputActionMap AddActionMap(string name)
        {
            var map = new InputActionMap(name);
            AddActionMap(map);
            return map;
        }

        /// <summary>
        /// Nothing here rejects an unnamed map or a second map whose name the asset already has,
        /// both of which the package refuses.
        /// </summary>
        public void AddActionMap(InputActionMap map)
        {
            if (map == null)
            {
                throw new ArgumentNullException(nameof(map));
            }
            if (map.m_Asset != null && map.m_Asset != this)
            {
                throw new InvalidOperationException($"Action map '{map}' already belongs to another asset");
            }
            map.m_Asset = this;
            m_ActionMaps.Add(map);
        }

        public void RemoveActionMap(InputActionMap map)
        {
            if (map != null && m_ActionMaps.Remove(map))
            {
                map.m_Asset = null;
            }
        }

        public void AddControlScheme(InputControlScheme scheme) => m_ControlSchemes.Add(scheme);

        public bool Contains(InputAction action) => action != null && m_ActionMaps.Any(m => m.Contains(action));

        public void Enable()
        {
            foreach (var map in m_ActionMaps)
            {
                map.Enable();
            }
        }

        public void Disable()
        {
            foreach (var map in m_ActionMaps)
            {
                map.Disable();
            }
        }

        internal void NotifyActionTriggered(InputAction.CallbackContext context) => actionTriggered?.Invoke(context);

        public IEnumerator<InputAction> GetEnumerator() => m_ActionMaps.SelectMany(m => m.m_Actions).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Builds an asset from the .inputactions JSON layout (name, maps with actions and bindings, controlSchemes).</summary>
        public static InputActionAsset FromJson(string json)
        {
            var asset = CreateInstance<InputActionAsset>();
            asset.LoadFromJson(json);
            return asset;
        }

        public void LoadFromJson(string json)
        {
            var root = JObject.Parse(json);
            m_ActionMaps.Clear();
            m_ControlSchemes.Clear();
            if (root["name"] != null)
            {
                name = (string)root["name"];
            }
            foreach (var mapJson in root["maps"] ?? new JArray())
            {
                var map = new InputActionMap((string)mapJson["name"]);
                if (Guid.TryParse((string)mapJson["id"] ?? string.Empty, out var mapId))
                {
                    map.m_Id = mapId;
                }
                foreach (var actionJson in mapJson["actions"] ?? new JArray())
                {
                    Enum.TryParse((string)actionJson["type"] ?? "Value", true, out InputActionType type);
                    var action = new InputAction((string)actionJson["name"], type, null, (string)actionJson["interactions"],
                        (string)actionJson["processors"], (string)actionJson["expectedControlType"]);
                    if (Guid.TryParse((string)actionJson["id"] ?? string.Empty, out var actionId))
                    {
                        action.m_Id = actionId;
                    }
                    map.AddActionInternal(action);
                }
                foreach (var bindingJson in mapJson["bindings"] ?? new JArray())
                {
                    var binding = new InputBinding((string)bindingJson["path"], (string)bindingJson["action"], (string)bindingJson["groups"],
                        (string)bindingJson["processors"], (string)bindingJson["interactions"], (string)bindingJson["name"])
                    {
                        isComposite = (bool?)bindingJson["isComposite"] ?? false,
                        isPartOfComposite = (bool?)bindingJson["isPartOfComposite"] ?? false
                    };
                    if (Guid.TryParse((string)bindingJson["id"] ?? string.Empty, out var bindingId))
                    {
                        binding.id = bindingId;
                    }
                    // A binding whose action is not in the map is dropped, because bindings live
                    // on actions here; the package keeps such a binding in the map's binding list.
                    var target = map.FindActionByNameOrId(binding.action ?? string.Empty);
                    target?.AddBindingInternal(binding);
                }
                AddActionMap(map);
            }
            foreach (var schemeJson in root["controlSchemes"] ?? new JArray())
            {
                // Only name and bindingGroup are read, and the scheme's devices list in the JSON
                // is ignored, so no device requirements come through, unlike the package.
                m_ControlSchemes.Add(new InputControlScheme((string)schemeJson["name"], (string)schemeJson["bindingGroup"]));
            }
        }

        public string ToJson()
        {
            var maps = new JArray();
            foreach (var map in m_ActionMaps)
            {
                var actions = new JArray();
                var bindingsJson = new JArray();
                foreach (var action in map.m_Actions)
                {
                    actions.Add(new JObject
                    {
                        ["name"] = action.name,
                        ["type"] = action.type.ToString(),
                        ["id"] = action.id.ToString(),
                        ["expectedControlType"] = action.expectedControlType ?? string.Empty,
                        ["processors"] = action.processors ?? string.Empty,
                        ["interactions"] = action.interactions ?? string.Empty
                    });
                    foreach (var binding in action.m_Bindings)
                    {
                        bindingsJson.Add(new JObject
                        {
                            ["name"] = binding.name ?? string.Empty,
                            ["id"] = binding.id.ToString(),
                            ["path"] = binding.path ?? string.Empty,
                            ["interactions"] = binding.interactions ?? string.Empty,
                            ["processors"] = binding.processors ?? string.Empty,
                            ["groups"] = binding.groups ?? string.Empty,
                            ["action"] = action.name,
                            ["isComposite"] = binding.isComposite,
                            ["isPartOfComposite"] = binding.isPartOfComposite
                        });
                    }
                }
                maps.Add(new JObject { ["name"] = map.name, ["id"] = map.id.ToString(), ["actions"] = actions, ["bindings"] = bindingsJson });
            }
            var schemes = new JArray(m_ControlSchemes.Select(s => new JObject { ["name"] = s.name, ["bindingGroup"] = s.bindingGroup }));
            return new JObject { ["name"] = name, ["maps"] = maps, ["controlSchemes"] = schemes }.ToString();
        }
    }
}
