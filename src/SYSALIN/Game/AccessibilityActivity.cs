namespace SYSALIN.Game
{
    /// <summary>
    /// An accessibility aid the player can switch on.
    /// </summary>
    public abstract class AccessibilityActivity
    {
        public bool Active;
    }
}
