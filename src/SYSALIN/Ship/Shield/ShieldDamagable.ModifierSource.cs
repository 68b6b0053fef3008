using Gameplay.Utilities;

namespace SYSALIN.Ship.Shield
{
    /// <summary>
    /// The shield keys its own default stat modifiers, so it is a modifier source.
    /// </summary>
    public partial class ShieldDamagable : IModifierSource
    {
    }
}
