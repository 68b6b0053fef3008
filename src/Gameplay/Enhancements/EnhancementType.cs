namespace Gameplay.Enhancements
{
    /// <summary>
    /// What kind of upgrade an enhancement is: an ordinary enhancement, or an engine trim.
    /// </summary>
    public enum EnhancementType
    {
        Enhancement,
        Trim
    }
}
