using System.Collections.Generic;
using Gameplay.Tags;

public partial class CraftableItemRef
{
    /// <summary>
    /// The tags the craftable carries: its craft tag, when it has one.
    /// </summary>
    public List<CsTag> Tags
    {
        get
        {
            var tags = new List<CsTag>();
            var craftTag = CraftTagRef?.Asset;
            if (craftTag != null)
            {
                tags.Add(craftTag);
            }
            return tags;
        }
    }
}
