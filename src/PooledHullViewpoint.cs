using SYSALIN.Ship.Hull;

/// <summary>
/// A pooled view onto a ship hull, reused for the hull shown in a sector.
/// </summary>
public class PooledHullViewpoint
{
    public ShipHull hull;
}
