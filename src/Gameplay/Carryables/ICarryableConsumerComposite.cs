using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Carryables
{
    /// <summary>
    /// A module made of other modules attached to it, which take carryables in its place.
    /// </summary>
    public interface ICarryableConsumerComposite
    {
        IEnumerable<Component> attachedModules { get; }
    }
}
