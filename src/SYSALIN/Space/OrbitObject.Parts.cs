namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// One of the object's targetable parts that is an object of its own, picked at random;
        /// the object itself when it has none.
        /// </summary>
        public OrbitObject GetRandomPart()
        {
            var parts = new System.Collections.Generic.List<OrbitObject>();
            foreach (var part in targetableParts)
            {
                if (part is OrbitObject partObject && partObject != null && !partObject.IsDead)
                {
                    parts.Add(partObject);
                }
            }
            return parts.Count > 0 ? parts[UnityEngine.Random.Range(0, parts.Count)] : this;
        }
    }
}
