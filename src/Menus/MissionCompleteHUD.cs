using System;
using UnityEngine;

/// <summary>
/// The tally shown when a mission is complete: it moves on when asked, and tells its listeners
/// when the player asks for the next stage.
/// </summary>
public class MissionCompleteHUD : MonoBehaviour
{
    public bool TransitionedOut { get; private set; }

    public event Action NextStageClicked;

    public void TransitionMissionCompleteScreen()
    {
        TransitionedOut = true;
    }

    public void OnClickNextStage()
    {
        NextStageClicked?.Invoke();
    }
}
