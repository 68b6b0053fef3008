/// <summary>
/// The systems of a sector that scenarios switch: its power and its homunculus dispenser.
/// </summary>
public class SectorEnvironment
{
    public readonly PowerSwitch PowerSwitch = new PowerSwitch();

    public readonly HomunculusDispenser HomunculusDispenser = new HomunculusDispenser();
}
