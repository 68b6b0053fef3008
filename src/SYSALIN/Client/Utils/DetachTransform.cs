/*
 * Unparents transformToDetach on Awake so it moves on its own, then destroys its GameObject when
 * this component is destroyed.
 */
using UnityEngine;

namespace SYSALIN.Client.Utils
{
    public class DetachTransform : MonoBehaviour
    {
        [SerializeField]
        public Transform transformToDetach;


        public void Awake()
        {
            transformToDetach.parent = null;
        }

        public void OnDestroy()
        {
            Destroy(transformToDetach.gameObject);
        }
    }
}
