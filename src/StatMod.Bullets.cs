using System.Collections.Generic;

public partial class StatMod
{
    /// <summary>
    /// Descriptions of several mods, one bullet line each; as text, the lines joined.
    /// </summary>
    public class BulletDescriptionList : List<string>
    {
        public override string ToString()
        {
            return string.Join("\n", this);
        }
    }

    /// <summary>
    /// One bullet line for each mod that describes itself; mods without a description are left out.
    /// </summary>
    public static BulletDescriptionList GetBulletDescriptionList(IEnumerable<StatMod> mods)
    {
        var list = new BulletDescriptionList();
        if (mods == null)
        {
            return list;
        }

        foreach (var mod in mods)
        {
            var description = mod?.Description();
            if (!string.IsNullOrEmpty(description))
            {
                list.Add("\u2022 " + description);
            }
        }

        return list;
    }
}
