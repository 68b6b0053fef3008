using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to Mutator asset by its id.
    /// </summary>
    [Serializable]
    public partial class MutatorRef : ResourceAssetRef<MutatorContainer, Gameplay.Mutators.Mutator, MutatorDef>
    {
    }
}
