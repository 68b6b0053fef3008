using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// The spacecraft a ship and its crew are in a fight with, both ways.
/// </summary>
public class SpaceShipThreatData : MonoBehaviour
{
    public readonly List<SpaceCraft> MutualThreats = new List<SpaceCraft>();

    public void AddThreat(SpaceCraft craft)
    {
        if (craft != null && !MutualThreats.Contains(craft))
        {
            MutualThreats.Add(craft);
        }
    }

    public void RemoveThreat(SpaceCraft craft)
    {
        MutualThreats.Remove(craft);
    }
}
