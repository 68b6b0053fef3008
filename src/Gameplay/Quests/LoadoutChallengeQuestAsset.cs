using UnityEngine;

namespace Gameplay.Quests
{
    /// <summary>
    /// A quest played with a fixed loadout, under its own name.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/Quests/LoadoutChallengeQuestAsset")]
    public class LoadoutChallengeQuestAsset : QuestAsset
    {
        [SerializeField] public DefaultableLocalizedString DisplayName = new DefaultableLocalizedString();
    }
}
