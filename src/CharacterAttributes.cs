/// <summary>
/// The names of the character attributes the game reads.
/// </summary>
public static class CharacterAttributes
{
    public const string DEFAULT_HEALTH_NAME = CustomCharacterHealth.ATTRIBUTE_NAME;
}
