using ResourceAssets;
using UnityEngine;

namespace Gameplay.Mutators
{
    /// <summary>
    /// What a mutator's token shows: its name and text, its icon and the icon shown while the
    /// achievement that unlocks it is still locked.
    /// </summary>
    public class MutatorDisplayData
    {
        public string TokenName;
        public string TokenText;
        public Sprite DisplaySprite;
        public Sprite LockSprite;

        /// <summary>
        /// The achievement tied to the mutator; null when none is.
        /// </summary>
        public AchievementDef connectedAchievement;
    }
}
