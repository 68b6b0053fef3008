/// <summary>
/// The tube's door as scenarios handle it, and whether the player is kept inside.
/// </summary>
public partial class CloneTube
{
    /// <summary>
    /// Set while the player may not leave the tube.
    /// </summary>
    public bool locked;

    private CloneTubeDoor _door;

    public CloneTubeDoor Door => _door ??= new CloneTubeDoor(this);
}
