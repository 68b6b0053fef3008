public abstract partial class HUDElement
{
    /// <summary>
    /// What the element sees of the HUD around it.
    /// </summary>
    public HUDContext _context = new HUDContext();
}

/// <summary>
/// The HUD a HUD element belongs to, as the element reads it.
/// </summary>
public partial class HUDContext
{
    /// <summary>
    /// The scene's HUD; null before it wakes.
    /// </summary>
    public SYSALIN.Game.Player.HUD HUD => SYSALIN.Game.Player.HUD.I;
}

/// <summary>
/// HUDContext's texts: the localization keys of the HUD's messages.
/// </summary>
public partial class HUDContext
{
    public HUDLocalizedStrings LocalizedStrings = new HUDLocalizedStrings();
}

/// <summary>
/// The localization keys of the HUD's messages, each named after its message.
/// </summary>
public class HUDLocalizedStrings
{
    /// <summary>
    /// The keys of the jetpack's warnings.
    /// </summary>
    public class Strings
    {
        public string jetpackLocationWarning = "jetpackLocationWarning";
        public string jetpackEadWarning = "jetpackEadWarning";
        public string jetpackPlayerEadWarning = "jetpackPlayerEadWarning";
        public string jetpackCantFlyWarning = "jetpackCantFlyWarning";
        public string jetpackLowOxygenWarning = "jetpackLowOxygenWarning";
        public string jetpackTargetLockedWarning = "jetpackTargetLockedWarning";
        public string warnedAsDeserterForPlyersWarning = "warnedAsDeserterForPlyersWarning";
        public string warnedAsDeserterForShuttlePilotWarning = "warnedAsDeserterForShuttlePilotWarning";
    }

    public Strings strings = new Strings();
}
