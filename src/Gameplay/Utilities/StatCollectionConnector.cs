/*
 * A MonoBehaviour that places the stat collection on this object's OrbitObject under the one on
 * its parent, for as long as the component lives. Start registers the child collection with the
 * parent's StatCollectionSacrament, and OnDestroy unregisters it; when either object lacks a
 * StatCollectionSacrament, both do nothing.
 */
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.Utilities
{
    public class StatCollectionConnector : MonoBehaviour
    {
        [SerializeField]
        public OrbitObject parentOrbitObject;
        [SerializeField]
        public OrbitObject childOrbitObject;

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor; it fills both
        /// references from the parent transform and from this object.
        /// </summary>
        public void Reset()
        {
            if(transform.parent != null)
                parentOrbitObject = transform.parent.GetComponent<OrbitObject>();

            childOrbitObject = GetComponent<OrbitObject>();
        }

        public void Start()
        {
            StatCollectionSacrament parentCollection = parentOrbitObject.GetComponent<StatCollectionSacrament>();
            StatCollectionSacrament childCollection = childOrbitObject.GetComponent<StatCollectionSacrament>();

            if (parentCollection == null || childCollection == null)
                return;

            parentCollection.RegisterChildCollection(childCollection.statCollection);
        }

        public void OnDestroy()
        {
            StatCollectionSacrament parentCollection = parentOrbitObject.GetComponent<StatCollectionSacrament>();
            StatCollectionSacrament childCollection = childOrbitObject.GetComponent<StatCollectionSacrament>();

            if (parentCollection == null || childCollection == null)
                return;

            parentCollection.UnregisterChildCollection(childCollection.statCollection);
        }
    }
}
