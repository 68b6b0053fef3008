using ResourceAssets;

namespace Gameplay.Quests
{
    /// <summary>
    /// A kraken that a quest starts with: the object template it is made from, whether it hangs under
    /// its base template's parent, and whether the quest's bounty goal is on it.
    /// </summary>
    public class StartingKrakens
    {
        public FenbeRoObjectRef TemplateKraken;
        public bool AttachBaseTemplateParent;
        public bool GoalBounty;
    }
}
