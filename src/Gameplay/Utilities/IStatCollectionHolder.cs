/*
 * A tagged object that holds a stat collection and has a transform.
 */
using Gameplay.Tags;
using UnityEngine;

namespace Gameplay.Utilities
{
    public interface IStatCollectionHolder : ITaggable
    {
        StatTagCollection Stats { get; }
        Transform HolderTransform { get; }
    }
}
