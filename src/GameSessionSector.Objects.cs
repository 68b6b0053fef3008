public partial class GameSessionSector
{
    public SectorObjects _objects;

    /// <summary>
    /// The sector's objects that the UI follows, with the events of their coming and going.
    /// </summary>
    public SectorObjects Objects => _objects ??= new SectorObjects(this);
}
