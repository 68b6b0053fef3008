using Gameplay.Tags;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The platform as a holder of stats, so socketed modifiers can target the whole platform.
    /// </summary>
    public partial class SpacePlatform : IStatCollectionHolder
    {
        [SerializeField] public CsTag[] csTags = new CsTag[] { };

        public StatTagCollection _stats;

        public StatTagCollection Stats => _stats ??= new StatTagCollection(this);

        public Transform HolderTransform => transform;

        public CsTag[] CsTags => csTags;
    }
}
