/// <summary>
/// The game's shared helpers reached by short names, as in The.Dice.
/// </summary>
public static class The
{
    /// <summary>
    /// The shared random picker.
    /// </summary>
    public static readonly Dice Dice = new Dice();
}
