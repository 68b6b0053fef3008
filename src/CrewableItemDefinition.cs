using UnityEngine;

/// <summary>
/// The definition of an item the crew can print at a fabricator.
/// </summary>
public class CrewableItemDefinition : ScriptableObject
{
}
