/*
 * A DataTable asset naming a Galaxy and two Sectors: the off-world sector and the Awakening exit
 * sector.
 */
using Code.Gameplay;
using UnityEngine;

[CreateAssetMenu(fileName = "GalaxyTable", menuName = "SYSALIN/Data Tables/GalaxyTable")]
public class GalaxyTable : DataTable<GalaxyTable>
{
    public Galaxy Galaxy;
    public Sector OffWorldSector;
    public Sector AwakeningExitSector;
}
