/*
 * A CellModule subtype that adds no members; all its behaviour is inherited.
 */
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public class ChargeStationModule : CellModule {}
}
