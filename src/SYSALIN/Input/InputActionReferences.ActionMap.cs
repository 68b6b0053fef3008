using System.Reflection;
using UnityEngine.InputSystem;

namespace SYSALIN.Input
{
    public partial class InputActionReferences
    {
        [System.NonSerialized]
        private InputActionMap ownActionMap;

        /// <summary>
        /// The action map these references belong to: the map of the first bound action; without
        /// one, a map of this asset's name made here and kept.
        /// </summary>
        public InputActionMap actionMap
        {
            get
            {
                foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (field.GetValue(this) is InputActionReference reference && reference != null && reference.action != null && reference.action.actionMap != null)
                    {
                        return reference.action.actionMap;
                    }
                }
                return ownActionMap ??= new InputActionMap(name);
            }
        }
    }
}
