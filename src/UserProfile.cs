/// <summary>
/// The signed-in player's profile as the platform features read it: their rank tokens.
/// </summary>
public class UserProfile
{
    public RankTokens RankAvailableTokens = new RankTokens();

    /// <summary>
    /// The rank tokens a player holds; valid once the profile has been read.
    /// </summary>
    public class RankTokens
    {
        public int Amount;
        public bool IsValid;
    }
}
