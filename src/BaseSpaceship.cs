using UnityEngine;

/// <summary>
/// A spaceship's physical body; once destroyed it sinks in phases before it is removed.
/// </summary>
public class BaseSpaceship : MonoBehaviour
{
    public bool Sinking;
    public int SinkingPhase;

    public void AddSinkingPhase()
    {
        Sinking = true;
        SinkingPhase++;
    }
}
