using Gameplay.Utilities;

/// <summary>
/// One stat of the local player (such as its fire rate): a base value and the mods put on it.
/// </summary>
public class PlayerStat
{
    public readonly ModifiableFloat Stat;

    public PlayerStat(float baseValue)
    {
        Stat = new ModifiableFloat(baseValue);
    }

    public float Value => Stat.Value;

    /// <summary>
    /// Puts a mod of the amount on the stat under the tag, and hands it back for removal.
    /// </summary>
    public StatMod AddStatMod(float amount, string tag, eStatModType modType)
    {
        var statMod = new StatMod(Stat.StatTypeId, modType == eStatModType.Percent ? StatModType.Percentage : StatModType.Flat, amount, tag);
        return AddStatMod(statMod);
    }

    public StatMod AddStatMod(StatMod statMod)
    {
        if (statMod?.Mod is FloatModifier modifier)
        {
            modifier.name = statMod.TargetTag;
            Stat.AddModifier(modifier);
        }
        return statMod;
    }

    public void RemoveStatMod(StatMod statMod)
    {
        if (statMod?.Mod is FloatModifier modifier && Stat.modifiers.Remove(modifier))
            Stat.MarkDirty();
    }
}
