/*
 * One shared controller records highlighted objects in a set and turns an object's actor outline
 * on or off only when that set actually changes. HashSet.Add and Remove return false when nothing
 * changes, so a second HighlightOutline, or a StopHighlighting on an object that is not
 * highlighted, does nothing.
 */
using System.Collections.Generic;
using SYSALIN.Client.Ship.Objects;
using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// Keeps which objects show their highlight outline and turns the outline of their carryable
    /// actor on and off.
    /// </summary>
    public class HighlightController
    {
        public static HighlightController Instance { get; } = new HighlightController();

        public readonly HashSet<GameObject> Highlighted = new HashSet<GameObject>();

        public bool IsHighlighted(GameObject target)
        {
            // Null is never highlighted, so it returns false without a lookup.
            return target != null && Highlighted.Contains(target);
        }

        public void HighlightOutline(GameObject target)
        {
            if (target == null || !Highlighted.Add(target))
            {
                return;
            }

            target.GetComponent<ICarryableObjectActor>()?.ToggleHighlight(true);
        }

        public void StopHighlighting(GameObject target)
        {
            if (target == null || !Highlighted.Remove(target))
            {
                return;
            }

            target.GetComponent<ICarryableObjectActor>()?.ToggleHighlight(false);
        }
    }
}
