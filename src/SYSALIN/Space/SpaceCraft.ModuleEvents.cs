/*
 * Backs the craft's module events with public delegate fields. Adding a listener to the added or
 * removed event first calls RelayModuleEvents, which hooks a PlayerControlledShip's OnModuleAdded
 * and OnModuleRemoved to the Raise methods. The deconstructing event is heard only through
 * explicit RaiseModuleDeconstructing calls.
 */
using System;
using SYSALIN.Ship.Modules;
using SYSALIN.Space.SpaceObjects;

namespace SYSALIN.Space
{
    /// <summary>
    /// The craft's module notices: a player ship relays its own module added and removed events
    /// once someone listens.
    /// </summary>
    public partial class SpaceCraft
    {
        [NonSerialized] public Action<ISpaceCraft, CellModule> _moduleAddEvents;
        [NonSerialized] public Action<ISpaceCraft, CellModule> _moduleRemoveEvents;
        [NonSerialized] public Action<CellModule, bool> _moduleDeconstructingEvents;
        /// <summary>
        /// Set by the first RelayModuleEvents call on any craft, player ship or not. Later
        /// subscriptions then do not attach the ship's hooks again, so two listeners never make the
        /// ship raise each module twice.
        /// </summary>
        [NonSerialized] public bool _moduleEventsRelayed;

        public event Action<ISpaceCraft, CellModule> ModuleAddEvents
        {
            add { RelayModuleEvents(); _moduleAddEvents += value; }
            remove => _moduleAddEvents -= value;
        }

        public event Action<ISpaceCraft, CellModule> ModuleRemoveEvents
        {
            add { RelayModuleEvents(); _moduleRemoveEvents += value; }
            remove => _moduleRemoveEvents -= value;
        }

        public event Action<CellModule, bool> ModuleDeconstructingEvents
        {
            add => _moduleDeconstructingEvents += value;
            remove => _moduleDeconstructingEvents -= value;
        }

        /// <summary>
        /// With no listener attached, an added or removed module is simply dropped, since the
        /// invoke is null-conditional.
        /// </summary>
        public void RaiseModuleAdded(CellModule module) => _moduleAddEvents?.Invoke(this, module);

        public void RaiseModuleRemoved(CellModule module) => _moduleRemoveEvents?.Invoke(this, module);

        /// <summary>
        /// Tells the listeners a module of the craft started (or stopped) being taken apart or built.
        /// </summary>
        public void RaiseModuleDeconstructing(CellModule module, bool isConstructing) => _moduleDeconstructingEvents?.Invoke(module, isConstructing);

        public void RelayModuleEvents()
        {
            if (_moduleEventsRelayed)
                return;
            _moduleEventsRelayed = true;
            if (this is PlayerControlledShip playerShip)
            {
                playerShip.OnModuleAdded += RaiseModuleAdded;
                playerShip.OnModuleRemoved += RaiseModuleRemoved;
            }
        }
    }
}
