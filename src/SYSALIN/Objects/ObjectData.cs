using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// The objects under one root in the scene, walked level by level.
    /// </summary>
    public partial class ObjectData
    {
        public readonly Transform Root;

        public ObjectData(Transform root)
        {
            Root = root;
        }

        /// <summary>
        /// The same objects, as the clone star objects' data.
        /// </summary>
        public ObjectData AbstractCloneStarObjectData => this;

        /// <summary>
        /// The T components on the root and under it, nearest levels first, down to depthLimit
        /// levels below the root (-1: every level), and at most countLimit of them (-1: all).
        /// </summary>
        public IEnumerable<T> EnumerateDeepWithLimit<T>(int depthLimit, int countLimit)
        {
            if (Root == null)
                yield break;

            int found = 0;
            var level = new List<Transform> { Root };
            for (int depth = 0; level.Count > 0 && (depthLimit < 0 || depth <= depthLimit); depth++)
            {
                var next = new List<Transform>();
                foreach (var node in level)
                {
                    foreach (var component in node.GetComponents<T>())
                    {
                        if (countLimit >= 0 && found >= countLimit)
                            yield break;
                        found++;
                        yield return component;
                    }
                    for (int i = 0; i < node.childCount; i++)
                        next.Add(node.GetChild(i));
                }
                level = next;
            }
        }
    }
}
