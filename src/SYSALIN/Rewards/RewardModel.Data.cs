using System.Collections.Generic;

namespace SYSALIN.Rewards
{
    public partial class RewardModel
    {
        /// <summary>
        /// The reward as the player holds it (its id and quantity): this same model.
        /// </summary>
        public RewardModel Data => this;

        /// <summary>
        /// What the reward is: its shown name, icon, categories and the id of what it gives.
        /// </summary>
        public RewardDataModel DataModel = new RewardDataModel();

        /// <summary>
        /// What the reward hands out when claimed.
        /// </summary>
        public RewardContent mContent = new RewardContent();

        /// <summary>
        /// Whether the player object this reward gives is one only active in the editor (a crew
        /// object); false when the object catalog doesn't list it.
        /// </summary>
        public bool PlayerObjectActiveInEditorOnly =>
            mContent?.PlayerObjectReward != null &&
            SYSALIN.Objects.ObjectData.Instance.objectDataDic.TryGetValue(mContent.PlayerObjectReward.PlayerObject, out var obj) &&
            obj.onlyActiveInEditor;
    }

    /// <summary>
    /// The tabs of the rewards list a reward is shown under.
    /// </summary>
    public enum RewardCategory
    {
        None,
        Unlock,
        CrewUnlock,
        DlcUnlock
    }

    /// <summary>
    /// The description of a reward: its id, shown name, icon sprite name and categories (none
    /// means it is shown with the unlocks).
    /// </summary>
    public class RewardDataModel
    {
        public GUIDUnion Guid;

        public string name = string.Empty;

        public string RewardIcon = string.Empty;

        public List<RewardCategory> categories = new List<RewardCategory>();
    }

    /// <summary>
    /// What a reward hands out.
    /// </summary>
    public class RewardContent
    {
        public PlayerObjectReward PlayerObjectReward = new PlayerObjectReward();
    }

    /// <summary>
    /// A player object a reward gives (by its id) and the player content it unlocks, if any.
    /// </summary>
    public class PlayerObjectReward
    {
        public GUIDUnion PlayerObject;

        public PlayerContent playerContent;
    }

    /// <summary>
    /// A piece of player content and how a user gets access to it.
    /// </summary>
    public class PlayerContent
    {
        public GUIDUnion Guid;

        public GUITemplate.GuiTemplateHandleCG.USER_ACCESS Access;
    }
}
