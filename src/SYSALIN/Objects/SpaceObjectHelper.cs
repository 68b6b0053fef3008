using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Objects
{
    /// <summary>
    /// Walks the objects of a space object.
    /// </summary>
    public static class SpaceObjectHelper
    {
        /// <summary>
        /// The T components on the object and under it, inactive ones too; none without an object.
        /// </summary>
        public static IEnumerable<T> EnumerateFilterFast<T>(OrbitObject root)
        {
            if (root == null)
                return new T[0];
            return root.GetComponentsInChildren<T>(true);
        }

        /// <summary>
        /// The live AI units among <paramref name="objects"/> that carry the key.
        /// </summary>
        public static IEnumerable<Gameplay.NPC.AI.AIOrbitObject> FilterByKeywords(IEnumerable<OrbitObject> objects, string key)
        {
            if (objects == null)
                yield break;
            foreach (OrbitObject orbitObject in objects)
            {
                if (orbitObject is Gameplay.NPC.AI.AIOrbitObject aiObject && SpaceObjectStore.HasKey(aiObject, key))
                    yield return aiObject;
            }
        }

        /// <summary>
        /// The live AI units among <paramref name="objects"/> that carry the key reference.
        /// </summary>
        public static IEnumerable<Gameplay.NPC.AI.AIOrbitObject> FilterByKeywords(IEnumerable<OrbitObject> objects, ResourceAssets.ScriptableObjectRef key)
        {
            return FilterByKeywords(objects, key?.ToRuntimeKey());
        }
    }
}
