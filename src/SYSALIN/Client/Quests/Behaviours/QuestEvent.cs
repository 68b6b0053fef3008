using UnityEngine;

namespace SYSALIN.Client.Quests.Behaviours
{
    /// <summary>
    /// Marks a hub object that belongs to the quest events: the quest start zone shows its root
    /// object while the quest chairs are taken and hides it otherwise.
    /// </summary>
    public class QuestEvent : MonoBehaviour
    {
    }
}
