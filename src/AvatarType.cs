/// <summary>
/// The kinds of equipment a player's avatar can show.
/// </summary>
public enum AvatarType : ushort
{
    None = 0,
    Helmet,
    Suit,
    Jetpack,
}
