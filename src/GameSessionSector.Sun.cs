using ResourceAssets;
using SYSALIN.Galaxy.Orbits;
using UnityEngine;

/// <summary>
/// The sector's sky: its environment theme and its sun.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The environment theme the sector's definition names; null without one.
    /// </summary>
    public EnvironmentTheme MyEnvironmentTheme =>
        Definition != null && Definition.EnvironmentObj != null ? Definition.EnvironmentObj.Target() as EnvironmentTheme : null;

    /// <summary>
    /// The sector's name, as the environment logs name it.
    /// </summary>
    public string NameId => SectorName;

    /// <summary>
    /// Where the sector's sun hangs: its root in the scene; null until it is opened.
    /// </summary>
    public GameObject StarCrossParent => PlacedSector != null ? PlacedSector.gameObject : null;

    /// <summary>
    /// The prefab of the sector's sun.
    /// </summary>
    public GalaxyPrefabReference MySunInstance = GalaxyPrefabLibrary.Entry.SunPrefab;

    public StarClass SectorStarClass = StarClass.G;
    public bool OverrideDefaultColor;
    public Color SectorStarColor = Color.white;
    public bool OverrideDefaultScale;
    public float SectorStarScale = 1f;

    /// <summary>
    /// The id of the sector's definition, as text; false when it has none.
    /// </summary>
    public bool TryGuidOf(out string guid)
    {
        if (Definition == null || Definition.ContainerGuid.Equals(GUIDUnion.Empty))
        {
            guid = null;
            return false;
        }

        guid = Definition.ContainerGuid.ToString();
        return true;
    }
}
