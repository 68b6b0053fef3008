using System;
using System.Collections.Generic;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        public sealed partial class ObjectIdentity
        {
            /// <summary>
            /// The players aboard the object: the occupants of a players' ship, nobody for any
            /// other object.
            /// </summary>
            public IReadOnlyList<Photon.Realtime.Player> Players
            {
                get
                {
                    if (_object is PlayerControlledShip ship)
                    {
                        return ship.RegisteredOccupants;
                    }
                    return Array.Empty<Photon.Realtime.Player>();
                }
            }
        }
    }
}
