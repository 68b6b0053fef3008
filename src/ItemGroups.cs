using System;
using System.Collections.Generic;

/// <summary>
/// An inventory split in two: Item1 the amounts held of each item, Item2 the room left for each.
/// </summary>
public class ItemGroups : Tuple<Dictionary<string, int>, Dictionary<string, int>>
{
    public ItemGroups(Dictionary<string, int> held, Dictionary<string, int> remaining) : base(held, remaining)
    {
    }
}
