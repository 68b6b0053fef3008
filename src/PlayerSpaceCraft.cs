using System;
using System.Collections.Generic;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;

/// <summary>
/// The local player's spacecraft as the metrics see it: the ship the crew controls, and the
/// notices of modules added to it or taken from it.
/// </summary>
public partial class PlayerSpaceCraft
{
    public static PlayerSpaceCraft Local { get; } = new PlayerSpaceCraft();

    public PlayerSpaceCraft()
    {
        CellModuleCollection = new ModuleCollection(this);
    }

    /// <summary>
    /// The ship the local player's crew controls, if one is loaded.
    /// </summary>
    public PlayerControlledShip ControlledShip => PlayerControlledShip.LocalPlayerShip;

    public ModuleCollection CellModuleCollection { get; }

    /// <summary>
    /// The modules of the controlled ship. A handler is attached to the ship controlled when it is
    /// added, and taken off that same ship when it is removed.
    /// </summary>
    public sealed class ModuleCollection
    {
        private readonly PlayerSpaceCraft _craft;
        private readonly Dictionary<Action<ISpaceCraft, CellModule>, (PlayerControlledShip ship, Action<CellModule> relay)> _added = new Dictionary<Action<ISpaceCraft, CellModule>, (PlayerControlledShip, Action<CellModule>)>();
        private readonly Dictionary<Action<ISpaceCraft, CellModule>, (PlayerControlledShip ship, Action<CellModule> relay)> _removed = new Dictionary<Action<ISpaceCraft, CellModule>, (PlayerControlledShip, Action<CellModule>)>();

        public ModuleCollection(PlayerSpaceCraft craft)
        {
            _craft = craft;
        }

        public event Action<ISpaceCraft, CellModule> OnCellModuleAdded
        {
            add
            {
                var ship = _craft.ControlledShip;
                if (value == null || ship == null || _added.ContainsKey(value))
                    return;
                Action<CellModule> relay = module => value(ship, module);
                _added[value] = (ship, relay);
                ship.OnModuleAdded += relay;
            }
            remove
            {
                if (value == null || !_added.TryGetValue(value, out var entry))
                    return;
                _added.Remove(value);
                if (entry.ship != null)
                    entry.ship.OnModuleAdded -= entry.relay;
            }
        }

        public event Action<ISpaceCraft, CellModule> OnCellModuleRemoved
        {
            add
            {
                var ship = _craft.ControlledShip;
                if (value == null || ship == null || _removed.ContainsKey(value))
                    return;
                Action<CellModule> relay = module => value(ship, module);
                _removed[value] = (ship, relay);
                ship.OnModuleRemoved += relay;
            }
            remove
            {
                if (value == null || !_removed.TryGetValue(value, out var entry))
                    return;
                _removed.Remove(value);
                if (entry.ship != null)
                    entry.ship.OnModuleRemoved -= entry.relay;
            }
        }
    }
}
