using System;

namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        [NonSerialized] public CsShipData _source;

        /// <summary>
        /// What the craft was made as: by default a ship of its archetype's type, a player's when
        /// it is a player ship.
        /// </summary>
        public CsShipData Source
        {
            get
            {
                if (_source == null)
                {
                    _source = new CsShipData { IsPlayer = IsPlayerShip };
                    var archetype = CsArchetype;
                    _source.Ship.ShipType = new CsShipType { Guid = archetype != null ? archetype.GetGuid() : GetGuid() };
                }
                return _source;
            }
            set => _source = value;
        }

        public CsShipData source => Source;
    }
}
