using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The modules of an NPC ship, in a fixed order, so behaviours can name them by index.
    /// </summary>
    public class ModuleBridge
    {
        public List<Component> Modules = new List<Component>();

        /// <summary>
        /// Collects the castable modules (the IActivatable components) under the given root, in
        /// hierarchy order.
        /// </summary>
        public void Collect(Transform root)
        {
            Modules.Clear();
            if (root == null)
            {
                return;
            }

            foreach (var component in root.GetComponentsInChildren<Component>(true))
            {
                if (component is IActivatable)
                {
                    Modules.Add(component);
                }
            }
        }
    }
}
