using ResourceAssets;

namespace Gameplay.Quests
{
    public partial class QuestAsset
    {
        /// <summary>
        /// The kraken template the quest is after: an endless quest starts with one made from it.
        /// </summary>
        public FenbeRoObjectRef TargetKrakenTemplate;
    }
}
