using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Defects
{
    /// <summary>
    /// An interaction that must be done on a set of target objects.
    /// </summary>
    public interface IInteraction
    {
        List<GameObject> RequiredTargets { get; }

        bool CheckTarget(GameObject target);

        void AddTarget(GameObject target);

        void RemoveTarget(GameObject target);
    }
}
