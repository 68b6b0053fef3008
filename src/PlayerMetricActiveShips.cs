/*
 * Counts spacecraft in the player's cached sector. It counts the ships already present at load,
 * plus each orbit object with a SpaceCraft component that is added to the sector afterwards.
 */
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using UnityEngine;

public class PlayerMetricActiveShips : PlayerMetric
{
    public CsObjectReference ShipArchetype;

    public override void OnLoad()
    {
        var sector = PlayerRef.Player?.CachedSector;
        if (sector != null)
        {
            // Unsubscribing first avoids a second subscription if OnLoad runs twice. The objects
            // already in the sector are then counted through the same handler.
            sector.SectorOrbitObjectAdded -= OnOrbitObjectAdded;
            sector.SectorOrbitObjectAdded += OnOrbitObjectAdded;
            EvaluateCurrentSectorShips();
        }
    }

    public override void OnUnload()
    {
        var sector = PlayerRef.Player?.CachedSector;
        if(sector != null)
            sector.SectorOrbitObjectAdded -= OnOrbitObjectAdded;

    }

    public void OnOrbitObjectAdded(GameSessionSector sector, OrbitObject orbitObject)
    {
        // Objects without a SpaceCraft component leave progress unchanged.
        if (orbitObject.TryGetComponent(out SpaceCraft ship))
        {
            CurrentProgress++;
            ProgressUpdated();
        }
    }

    public void EvaluateCurrentSectorShips()
    {
        var sector = PlayerRef.Player?.CachedSector;
        if (sector != null)
        {
            foreach (var orbitObject in sector.SpaceObjects)
            {
                OnOrbitObjectAdded(sector, orbitObject);
            }        
        }
    }
}
