/// <summary>
/// GameSessionSector as the endless quest streams it: its index, its map entry, its streaming area
/// and the request to load it.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The same as SectorIndex.
    /// </summary>
    public int index => SectorIndex;

    public SectorMapData mapData = new SectorMapData();

    public StreamingArea streamingArea;

    /// <summary>
    /// True once the sector was asked to load.
    /// </summary>
    public bool LoadRequested { get; private set; }

    public void Load()
    {
        LoadRequested = true;
    }
}

/// <summary>
/// A sector's entry on the map: whether its icon shows, and whether one mission covers the sector.
/// </summary>
public class SectorMapData
{
    public bool MapIconVisible { get; private set; }

    public bool SingleSectorMission;

    public void SetMapicon(bool visible)
    {
        MapIconVisible = visible;
    }
}
