using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The wrapper of an orbit object that has no wrapper component: its volumes are the bounds of
    /// its colliders and renderers, taken when asked.
    /// </summary>
    public class OrbitObjectCraftWrapper : ICraftWrapper
    {
        private readonly OrbitObject _object;

        public OrbitObjectCraftWrapper(OrbitObject orbitObject)
        {
            _object = orbitObject;
        }

        public CraftVolumes WorldVolumes
        {
            get
            {
                var bounds = new Bounds(_object.transform.position, Vector3.zero);
                foreach (var collider in _object.GetComponentsInChildren<Collider>())
                {
                    bounds.Encapsulate(collider.bounds);
                }
                foreach (var renderer in _object.GetComponentsInChildren<Renderer>())
                {
                    bounds.Encapsulate(renderer.bounds);
                }
                return new CraftVolumes(bounds);
            }
        }
    }
}
