using SYSALIN.Space;

public partial class GameSessionSector
{
    /// <summary>
    /// The object of this sector with the network id; null when none has it.
    /// </summary>
    public OrbitObject GetOrbitObjectById(int id)
    {
        foreach (OrbitObject orbitObject in spaceObjects)
        {
            if (orbitObject != null && orbitObject.GetId() == id)
            {
                return orbitObject;
            }
        }

        return null;
    }
}
