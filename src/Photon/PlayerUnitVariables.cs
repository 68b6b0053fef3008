/// <summary>
/// What the menu's player list shows of one player of the room: their actor number, whether they
/// host the game and whether they are ready.
/// </summary>
public class PlayerUnitVariables
{
    public int playerNumber;

    public bool isGameHost;

    public bool isReady;
}
