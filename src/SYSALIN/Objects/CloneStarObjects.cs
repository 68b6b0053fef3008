using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// The game's standard objects, one set for the whole game: what tools fall back to when an
    /// object has no kind of its own.
    /// </summary>
    public class CloneStarObjects
    {
        public static CloneStarObjects Instance { get; } = new CloneStarObjects();

        /// <summary>
        /// The standard module prefab; null until set.
        /// </summary>
        public GameObject Mon4Standard;
    }
}
