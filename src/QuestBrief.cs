using UnityEngine;

/// <summary>
/// The brief of a quest, shown by the session's progress tracker.
/// </summary>
public class QuestBrief : ScriptableObject
{
}
