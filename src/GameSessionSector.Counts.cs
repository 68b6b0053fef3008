using System.Collections.Generic;
using SYSALIN.Space;

/// <summary>
/// Counts of the sector's objects, and clearing them out.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// How many objects of each kind are in the sector now.
    /// </summary>
    public Dictionary<OrbitObjectType, int> ActiveStations
    {
        get
        {
            var counts = new Dictionary<OrbitObjectType, int>();
            foreach (var orbitObject in spaceObjects)
            {
                if (orbitObject == null)
                    continue;
                counts.TryGetValue(orbitObject.Type, out int count);
                counts[orbitObject.Type] = count + 1;
            }
            return counts;
        }
    }

    /// <summary>
    /// How many objects of each name are in the sector now.
    /// </summary>
    public Dictionary<string, int> GetResourceCountDictionary()
    {
        var counts = new Dictionary<string, int>();
        foreach (var orbitObject in spaceObjects)
        {
            if (orbitObject == null)
                continue;
            counts.TryGetValue(orbitObject.name, out int count);
            counts[orbitObject.name] = count + 1;
        }
        return counts;
    }

    /// <summary>
    /// Destroys every object in the sector and forgets them.
    /// </summary>
    public void ClearSpaceObjects()
    {
        foreach (var orbitObject in spaceObjects.ToArray())
        {
            if (orbitObject != null)
                UnityEngine.Object.Destroy(orbitObject.gameObject);
        }
        spaceObjects.Clear();
    }
}
