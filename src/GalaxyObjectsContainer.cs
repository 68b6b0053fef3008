using System.Collections.Generic;
using Gameplay;

/// <summary>
/// ScriptableObject that contains a Galaxy Map
/// </summary>
public class GalaxyObjectsContainer : UnityEngine.ScriptableObject
{
    /// <summary>
    /// List of all galaxies in the game
    /// </summary>
    public List<Code.Gameplay.Galaxy> Galaxies;
}
