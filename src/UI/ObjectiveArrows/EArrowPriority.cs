namespace UI.ObjectiveArrows
{
    /// <summary>
    /// How much an objective arrow matters next to the others shown at once.
    /// </summary>
    public enum EArrowPriority
    {
        Default,
        NPCJump
    }
}
