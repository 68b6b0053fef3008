using System;
using SYSALIN.Space;
using SYSALIN.Utils;

/// <summary>
/// The objects of one sector that are base objects (IBaseObject), kept in a BaseCategory as the
/// sector adds and removes them, with events for each.
/// </summary>
public class SectorObjects
{
    public readonly BaseCategory All = new BaseCategory();

    public event Action<IBaseObject> ObjectAdded;
    public event Action<IBaseObject> ObjectRemoved;

    public SectorObjects(GameSessionSector sector)
    {
        foreach (var orbitObject in sector.SpaceObjects)
        {
            All.TryRegister(orbitObject);
        }

        sector.SectorOrbitObjectAdded += OnSectorObjectAdded;
        sector.SectorOrbitObjectRemoved += OnSectorObjectRemoved;
    }

    public void OnSectorObjectAdded(GameSessionSector sector, OrbitObject orbitObject)
    {
        if (All.TryRegister(orbitObject))
        {
            ObjectAdded?.Invoke((IBaseObject)orbitObject);
        }
    }

    public void OnSectorObjectRemoved(GameSessionSector sector, OrbitObject orbitObject)
    {
        if (All.TryUnregister(orbitObject))
        {
            ObjectRemoved?.Invoke((IBaseObject)orbitObject);
        }
    }
}
