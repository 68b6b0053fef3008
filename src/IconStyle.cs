/// <summary>
/// Icon shapes and a non-exclusive style, with fixed int values 0 to 4.
/// </summary>
public enum IconStyle
{
    Square = 0,
    WideRect = 1,
    TallRect = 2,
    Trigger = 3,
    NON_EXCLUSIVE = 4
}
