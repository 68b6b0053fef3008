using System.Collections.Generic;

/// <summary>
/// The sectors of a session route, with the void sectors between them; the void sector at an
/// index leads on to the sector at the same index.
/// </summary>
public class GameSessionSectorCollection
{
    public List<GameSessionSector> Sectors = new List<GameSessionSector>();
    public List<GameSessionSector> VoidSectors = new List<GameSessionSector>();
}
