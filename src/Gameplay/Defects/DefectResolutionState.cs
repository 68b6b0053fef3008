namespace Gameplay.Defects
{
    /// <summary>
    /// Whether a defect can be worked on: Resolvable while it is active, Resolved once it is not.
    /// </summary>
    public enum DefectResolutionState
    {
        Resolvable,
        Resolved
    }
}
