using Gameplay.Utilities;

/// <summary>
/// StatMod read as a key and an amount: the stat it changes and the number it changes it by.
/// </summary>
public partial class StatMod
{
    /// <summary>
    /// The stat the mod changes.
    /// </summary>
    public int key => Type;

    /// <summary>
    /// The amount of the modifier; 0 when the modifier holds no number.
    /// </summary>
    public float value => Mod switch
    {
        PrimitiveModifier<float> f => f.Amount,
        PrimitiveModifier<int> i => i.Amount,
        _ => 0f
    };

    public int TagType => Type;

    public float TagValue => value;

    /// <summary>
    /// The stat the mod was applied to, to take it off again.
    /// </summary>
    public int RetrieveStat()
    {
        return Type;
    }
}
