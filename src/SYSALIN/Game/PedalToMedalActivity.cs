namespace SYSALIN.Game
{
    /// <summary>
    /// The accessibility aid that keeps the ship at full throttle without holding the input.
    /// </summary>
    public class PedalToMedalActivity : AccessibilityActivity
    {
    }
}
