/*
 * Supplies the value list for an Odin inspector dropdown that offers the Player and Enemy faction
 * values, in that order.
 */
namespace Client.Utils
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Sirenix.OdinInspector;
    using Gameplay.Carryables;

    public static class FactionHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<ValueDropdownItem<int>> FactionValuesFunction()
        {
            return new ValueDropdownList<int>()
            {
                UnusableBundleComponent.Player,
                UnusableBundleComponent.Enemy
            };
        }
    }
}
