using UnityEngine;

/// <summary>
/// Shows the crew's progress through the session against its quest brief; shown only while it
/// has a brief.
/// </summary>
public class SessionProgressTracker : MonoBehaviour
{
    public QuestBrief QuestBrief;

    public void UpdateUI()
    {
        gameObject.SetActive(QuestBrief != null);
    }
}
