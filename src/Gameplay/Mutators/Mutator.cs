using ResourceAssets;
using UnityEngine;

namespace Gameplay.Mutators
{
    /// <summary>
    /// A rule change the crew runs a session with: a bonus or a penalty, known by its asset id.
    /// Its effects are components beside it on the same object.
    /// </summary>
    public class Mutator : MonoBehaviour
    {
        public GUIDUnion GUID;

        [SerializeField] public bool isBonus;

        /// <summary>
        /// The mutator's definition: its name and the text shown for it.
        /// </summary>
        public MutatorData BaseData;

        /// <summary>
        /// The mutator's name: its definition's, else the object's.
        /// </summary>
        public string MutatorName => BaseData != null && !string.IsNullOrEmpty(BaseData.Name) ? BaseData.Name : name;

        public bool IsBonus()
        {
            return isBonus;
        }

        /// <summary>
        /// The achievement this mutator grants when a carryable is destroyed, or null.
        /// </summary>
        public AddAchievementOnDestroyCarryable GetAchievementOnDestroyCarryable()
        {
            return GetComponent<AddAchievementOnDestroyCarryable>();
        }

        /// <summary>
        /// The mutator as its token shows it, with the achievement it is tied to.
        /// </summary>
        public MutatorDisplayData GetMutatorDisplayData()
        {
            Achievement achievement = GetAchievementOnDestroyCarryable()?.Achievement;
            AchievementContainer achievements = AchievementContainer.Instance;
            return new MutatorDisplayData
            {
                TokenName = MutatorName,
                TokenText = BaseData != null ? BaseData.ContextInfoDescription : string.Empty,
                DisplaySprite = BaseData != null ? BaseData.Icon : null,
                LockSprite = BaseData != null ? BaseData.LockIcon : null,
                connectedAchievement = achievement != null && achievements != null ? achievements.Get(achievement.ContainerGuid) : null
            };
        }
    }
}
