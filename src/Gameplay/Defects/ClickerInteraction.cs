/*
 * A serialized list of the GameObjects that count as clicker targets, and CheckTarget tells
 * whether a clicked object is one of them. Add and Remove take either the GameObject or any
 * Component on it; a Component resolves to its GameObject, so both forms affect the same entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Defects
{
    /// <summary>
    /// The clickers a defect stage must be clicked on to repair it.
    /// </summary>
    [Serializable]
    public class ClickerInteraction : IInteraction
    {
        [SerializeField] private List<GameObject> requiredTargets = new List<GameObject>();

        /// <summary>
        /// Returns the live list, so edits made through it bypass the null and duplicate checks in
        /// AddTarget.
        /// </summary>
        public List<GameObject> RequiredTargets => requiredTargets;

        public bool CheckTarget(GameObject target)
        {
            return target != null && requiredTargets.Contains(target);
        }

        public void AddTarget(GameObject target)
        {
            if (target != null && !requiredTargets.Contains(target))
            {
                requiredTargets.Add(target);
            }
        }

        public void AddTarget(Component target)
        {
            if (target != null)
            {
                AddTarget(target.gameObject);
            }
        }

        public void RemoveTarget(GameObject target)
        {
            requiredTargets.Remove(target);
        }

        public void RemoveTarget(Component target)
        {
            if (target != null)
            {
                RemoveTarget(target.gameObject);
            }
        }
    }
}
