using UnityEngine;

/// <summary>
/// Runs the current scenario: its objectives in play, the twist that changes its rules, and when
/// the current objective started.
/// </summary>
public class ScenarioManagerProper : MonoBehaviour
{
    public static ScenarioManagerProper current { get; private set; }

    public GUIDUnion GUID;

    /// <summary>
    /// The objectives now in play; empty while there are none.
    /// </summary>
    public ScriptableObject[] CurrentObjectives4 = new ScriptableObject[0];

    /// <summary>
    /// The object carrying the scenario's twist; null while it has none.
    /// </summary>
    public GameObject twist;

    public float currentObjectiveStartTime;

    public void Awake()
    {
        current = this;
    }

    public void OnDestroy()
    {
        if (current == this)
        {
            current = null;
        }
    }

    public GameObject GetTwist() => twist;

    /// <summary>
    /// Makes these the objectives in play, starting their clock now.
    /// </summary>
    public void SetObjectives(ScriptableObject[] objectives)
    {
        CurrentObjectives4 = objectives ?? new ScriptableObject[0];
        currentObjectiveStartTime = Time.time;
    }

    public float GetTimeOfCurrentObjectiveStart() => currentObjectiveStartTime;
}
