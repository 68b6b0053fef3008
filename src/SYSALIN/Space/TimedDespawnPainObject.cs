using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// A short-lived damaging object (a hazard left by an attack) that despawns after its lifetime;
    /// it does not count as an attacker.
    /// </summary>
    public class TimedDespawnPainObject : OrbitObject
    {
        [SerializeField]
        public float lifetime = 5f;

        public override void Awake()
        {
            base.Awake();
            Destroy(gameObject, lifetime);
        }
    }
}
