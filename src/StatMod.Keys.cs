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

    /// <summary>
    /// The amount of the modifier, to read or change; setting it on a modifier that holds no
    /// number does nothing.
    /// </summary>
    public float ModifiedValue
    {
        get => value;
        set
        {
            switch (Mod)
            {
                case PrimitiveModifier<float> f:
                    f.Amount = value;
                    break;
                case PrimitiveModifier<int> i:
                    i.Amount = (int)value;
                    break;
            }
        }
    }

    /// <summary>
    /// The id the mod is applied under; an ability gives each application its own.
    /// </summary>
    [System.NonSerialized]
    public int Id;

    /// <summary>
    /// Whatever applied this mod, set as the source of the modifier too.
    /// </summary>
    public IModifierSource modSource
    {
        get => _source;
        set => SetSource(value);
    }

    /// <summary>
    /// The stat and modifier, for logs.
    /// </summary>
    public string DebugName => $"Stat {Type}: {(Mod != null ? Mod.GetType().Name : "no modifier")}";

    /// <summary>
    /// The text the mod shows for the ability type and application id: its modifier's
    /// description.
    /// </summary>
    public string GetRoleBasedReplacementText(System.Type abilityType, int id)
    {
        return Mod != null ? Mod.Description(StatStructure.EStatDisplayType.Value) : string.Empty;
    }

    public static T CreateInstance<T>() where T : new()
    {
        return new T();
    }

    public float TagValue => value;

    /// <summary>
    /// The stat the mod was applied to, to take it off again.
    /// </summary>
    public int RetrieveStat()
    {
        return Type;
    }
}
