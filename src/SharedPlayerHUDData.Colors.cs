/// <summary>
/// SharedPlayerHUDData's colours as the player's properties send them.
/// </summary>
public partial class SharedPlayerHUDData
{
    /// <summary>
    /// The player's secondary colour as hex text ("SecondaryColor_Hex", or the tertiary tint of
    /// the current cosmetic).
    /// </summary>
    public string hexColor1;
}
