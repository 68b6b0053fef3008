/// <summary>
/// A sector's homunculus dispenser as scenarios steer it: whether it only works by hand, and
/// whether it was set off by hand.
/// </summary>
public class HomunculusDispenser
{
    public bool ManualOperations;

    public bool ManuallyTriggered;
}
