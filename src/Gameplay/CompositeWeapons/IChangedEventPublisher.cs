using System;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A carried item that tells when one of the stat mods it applies has changed, so the context
    /// info of the socket holding it can be refreshed.
    /// </summary>
    public interface IChangedEventPublisher
    {
        event Action<StatMod> OnChanged;
    }
}
