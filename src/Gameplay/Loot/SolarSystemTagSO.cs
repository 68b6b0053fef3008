using Gameplay.Tags;

namespace Gameplay.Loot
{
    /// <summary>
    /// A tag that names a solar system; loot carrying it spawns in that system.
    /// </summary>
    public class SolarSystemTagSO : CsTag
    {
    }
}
