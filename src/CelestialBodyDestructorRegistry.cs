using System.Collections.Generic;

/// <summary>
/// The destructors waiting to run, one per character, so a character is not destroyed twice.
/// </summary>
public class CelestialBodyDestructorRegistry
{
    private static CelestialBodyDestructorRegistry _instance;

    public static CelestialBodyDestructorRegistry Instance => _instance ??= new CelestialBodyDestructorRegistry();

    public readonly List<CelestialBodyDestructor> Pending = new List<CelestialBodyDestructor>();

    /// <summary>
    /// Adds the destructor unless one for the same character waits already.
    /// </summary>
    public bool Register(CelestialBodyDestructor destructor)
    {
        if (destructor == null || Pending.Exists(d => d.Health == destructor.Health))
        {
            return false;
        }

        Pending.Add(destructor);
        return true;
    }
}
