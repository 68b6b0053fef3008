using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On an orbit object that belongs to a quest: while the quest is active its marker is a
    /// quest marker.
    /// </summary>
    public class QuestAffiliated : MonoBehaviour
    {
        public Gameplay.Quests.Quest Quest;
    }
}
