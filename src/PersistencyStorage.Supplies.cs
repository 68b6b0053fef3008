using System;

/// <summary>
/// The preserved quest's last sector reached.
/// </summary>
public partial class PreservedQuest
{
    public int LastSectorIndex => CurrentSector;
}

/// <summary>
/// The preserved ship's values that do not depend on its loadout.
/// </summary>
public partial class PreservedPlayerShip
{
    public PreservedShipGenericData GenericData = new PreservedShipGenericData();
}

/// <summary>
/// A preserved ship's values that do not depend on its loadout: the alloys its parts break down
/// into, in all.
/// </summary>
[Serializable]
public class PreservedShipGenericData
{
    public int CostBreakdownValueTotal;
}
