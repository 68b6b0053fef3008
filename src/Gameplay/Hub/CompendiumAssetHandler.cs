using System.Collections.Generic;
using ResourceAssets;

namespace Gameplay.Hub
{
    /// <summary>
    /// The compendium: every asset of a kind that the game knows.
    /// </summary>
    public static class CompendiumAssetHandler
    {
        /// <summary>
        /// Every mutator definition in the mutator container.
        /// </summary>
        public static List<MutatorDef> GetAllMutators()
        {
            var mutators = new List<MutatorDef>();
            MutatorContainer container = MutatorContainer.Instance;
            if (container == null || container.Assets == null)
            {
                return mutators;
            }
            for (int i = 0; i < container.Assets.Length; i++)
            {
                mutators.Add(container.Assets[i]);
            }
            return mutators;
        }
    }
}
