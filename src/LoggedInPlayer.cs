/// <summary>
/// The player signed in on this machine: their spaceship and the interactions they are in.
/// </summary>
public class LoggedInPlayer
{
    public PlayerSpaceship PlayerSpaceship { get; set; }

    public readonly PlayerInteraction Interaction = new PlayerInteraction();
}
