using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to Mutator asset by its id.
    /// </summary>
    [Serializable]
    public class MutatorRef : ResourceAssetRef<MutatorContainer, Gameplay.Mutators.Mutator, MutatorDef>
    {
    }
}
