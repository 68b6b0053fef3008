/*
 * Exposes the list of modifier sources connected to this one.
 */
using System.Collections.Generic;

namespace Gameplay.Utilities
{
    public interface IConnectedModifierSource
    {
        public List<IModifierSource> ConnectedSources { get; }
    }
}
