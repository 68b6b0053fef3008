using UnityEngine;

/// <summary>
/// The title screen, whose reel of game loops plays until it is ended.
/// </summary>
public class MenuTitle : MonoBehaviour
{
    public bool GameLoopReelFinished { get; private set; }

    public void EndGameLoopReel()
    {
        GameLoopReelFinished = true;
    }
}
