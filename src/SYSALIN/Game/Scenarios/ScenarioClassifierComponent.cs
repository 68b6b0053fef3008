using UnityEngine;

namespace App.Game.Scenarios
{
    /// <summary>
    /// Marks an object for the scenario classifiers; switched off on the copies of a player that
    /// the classifiers must not see.
    /// </summary>
    public class ScenarioClassifierComponent : MonoBehaviour
    {
    }
}
