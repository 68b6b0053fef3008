/// <summary>
/// One rank of the player's progression: its level and the name shown for it.
/// </summary>
public class FaunaRank
{
    public int Level;
    public DefaultableLocalizedString Description;

    public FaunaRank(int level, DefaultableLocalizedString description)
    {
        Level = level;
        Description = description;
    }
}
