using SYSALIN;
using UnityEngine;

/// <summary>
/// GameAssets' drone archetypes that metrics and effects compare against.
/// </summary>
public partial class GameAssets
{
    [SerializeField]
    public AbstractCloneStarObject evaHunter;

    /// <summary>
    /// The archetype of the EVA Hunter drone.
    /// </summary>
    public static AbstractCloneStarObject EvaHunter => S.evaHunter;
}
