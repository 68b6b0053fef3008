/// <summary>
/// TakeoverChair's occupant as the weapon it drives asks for it.
/// </summary>
public partial class TakeoverChair
{
    /// <summary>
    /// Whether someone sits in the chair.
    /// </summary>
    public bool HasOccupant => isUsing;
}
