using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items a fabricator tier can print.
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObjects/Fabricator/CraftableDataList")]
public class CraftableDataList : ScriptableObject
{
    public List<CrewableItemDefinition> allItems = new List<CrewableItemDefinition>();
}
