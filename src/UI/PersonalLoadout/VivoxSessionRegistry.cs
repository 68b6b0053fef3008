namespace UI.PersonalLoadout
{
  /// <summary>
  /// The voice sessions of the game: the private one, null while the player is in none.
  /// </summary>
  public class VivoxSessionRegistry
  {
    public VivoxPrivateSession CurrentPrivateSession;
  }
}
