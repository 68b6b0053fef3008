/// <summary>
/// The player's class slots and when the class reset action and trigger open again; a
/// finite-duration class ability closes them while it runs.
/// </summary>
public static class ClassManager
{
    /// <summary>
    /// One class slot: the class type held in it (-1 while none is held).
    /// </summary>
    public class UIDState
    {
        public int ClassType = -1;
    }

    public static UIDState[] UIDStates = { new UIDState(), new UIDState() };

    public static float NextResetActionAvailableTime;
    public static float NextResetTriggerAvailableTime;
}
