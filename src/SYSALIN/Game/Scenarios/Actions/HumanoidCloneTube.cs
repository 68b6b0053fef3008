namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// A clone tube for humanoid clones that a scenario can lock so nobody enters it.
    /// </summary>
    public class HumanoidCloneTube : CloneTube
    {
        public bool locked;
    }
}
