using System.Collections.Generic;
using System.Linq;
using Gameplay.NPC.AI;
using SYSALIN.Game.Scenarios;
using SYSALIN.Space;

/// <summary>
/// GameSessionSector as the spawners and scenarios use it: its tag over the network, its
/// spawners, the ships and objects in it, its size and the scenario it plays.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The spawners that put units into this sector; they add and remove themselves.
    /// </summary>
    public readonly List<Spawner> spawners = new List<Spawner>();

    /// <summary>
    /// The path units circle the sector on; null when the sector has none.
    /// </summary>
    public CircularPath circularPath;

    /// <summary>
    /// The scenario played in this sector; null when none.
    /// </summary>
    public IScenario currentScenario;

    private OrbitObject _mainObject;

    /// <summary>
    /// The object the sector is built around, that units orbit; unless set, the first object
    /// that entered the sector.
    /// </summary>
    public OrbitObject mainObject
    {
        get => _mainObject != null ? _mainObject : spaceObjects.FirstOrDefault();
        set => _mainObject = value;
    }

    public List<OrbitObject> objects => spaceObjects;

    public IEnumerable<SpaceCraft> spaceCraft => spaceObjects.OfType<SpaceCraft>();

    /// <summary>
    /// The radius of the sector's playable area; 0 for a sector without a definition.
    /// </summary>
    public float SectorRadius => Definition != null ? Definition.PlayableAreaRadius : 0f;

    /// <summary>
    /// The name every client knows this sector by: its name and its place in the session.
    /// </summary>
    public string GetSectorTag()
    {
        return $"{SectorName}#{SectorIndex}";
    }

    /// <summary>
    /// Whether a ship other than a player's is in the sector.
    /// </summary>
    public bool HasAnyEnemies()
    {
        return spaceObjects.Any(o => o is SpaceCraft && !(o is PlayerControlledShip));
    }

    /// <summary>
    /// Starts the sector's spawners on their default patrol.
    /// </summary>
    public void InitializePatrolSpawners()
    {
        foreach (var spawner in spawners.ToList())
        {
            if (spawner != null)
            {
                spawner.SetDefaultSpawnerHandle();
            }
        }
    }

    /// <summary>
    /// A cylinder around the sector's centre that units move along.
    /// </summary>
    public class CircularPath
    {
        public float SectorRadius;
        public float SectorHeight;
    }
}
