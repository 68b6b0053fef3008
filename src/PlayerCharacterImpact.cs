using UnityEngine;

/// <summary>
/// The player character's impact effects, played on events of its own (such as a finished
/// minigame).
/// </summary>
public class PlayerCharacterImpact : MonoBehaviour
{
    /// <summary>
    /// One impact effect: counts its plays and keeps when it last played.
    /// </summary>
    [System.Serializable]
    public class ImpactFX
    {
        public int PlayCount;
        public float LastPlayTime = float.MinValue;

        public void PLAY()
        {
            PlayCount++;
            LastPlayTime = Time.time;
        }
    }

    public ImpactFX MinigameCompleteImpactFX = new ImpactFX();
}
