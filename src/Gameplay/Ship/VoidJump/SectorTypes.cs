/// <summary>
/// What a sector of a session route is: a normal sector, the void between sectors, or one that
/// may serve as either (the one a jump may rotate between the two).
/// </summary>
public enum SectorTypes
{
    Sector,
    Void,
    Either
}
