/// <summary>
/// The door of a clone tube.
/// </summary>
public class CloneTubeDoor
{
    public readonly CloneTube Tube;

    public CloneTubeDoor(CloneTube tube)
    {
        Tube = tube;
    }

    /// <summary>
    /// Shuts the door and locks the tube.
    /// </summary>
    public void TestDeactivate()
    {
        Tube.SetDoorState(false);
        Tube.locked = true;
    }
}
