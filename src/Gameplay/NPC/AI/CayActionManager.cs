using System.Collections.Generic;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The running casts and channels of an NPC's abilities: for each ability, its time in
    /// milliseconds, set while it casts or channels and removed when it starts or ends.
    /// </summary>
    public class CayActionManager
    {
        public readonly Dictionary<BaseToggleableAbility, float> AbilityModDurationsDict = new Dictionary<BaseToggleableAbility, float>();
    }
}
