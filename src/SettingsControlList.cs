/*
 * Defines a ScriptableObject asset, creatable from the editor's asset menu, that lists control
 * settings in groups. Each group names an input action map and holds entries, and each entry
 * points at specific bindings of actions and can turn rebinding off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

[CreateAssetMenu(menuName = "ScriptableObjects/Input/SettingsControlList")]
public partial class SettingsControlList : ScriptableObject {
    public static SettingsControlList _instance;
    public List<Group> groups;
    
    [Serializable]
    public class Group {
        public DefaultableLocalizedString Name;
        public string inputActionMapName;
        public List<InputEntry> InputEntrys;
    }
    
    [Serializable]
    public class InputActionBindingReference {
        public InputActionReference InputActionReference;
        public int bindingIndex;
    }
    
    [Serializable]
    public partial class InputEntry {
        public DefaultableLocalizedString Name;
        public List<InputActionBindingReference> InputActionBindingReferences;
        public bool DisableRebind;
    }
}
