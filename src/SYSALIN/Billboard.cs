/*
 * Keeps the object facing the main camera each frame, with forward pointing away from it, and
 * eases its scale toward twice its Start size.
 */
using UnityEngine;

namespace SYSALIN
{
    public class Billboard : MonoBehaviour
    {
        public Vector3 _baseScale;
        
        public void Start()
        {
            _baseScale = transform.localScale;
        }

        public void Update()
        {
            transform.rotation =
                Quaternion.LookRotation(
                    transform.position - Camera.main.transform.position, Vector3.up);
            transform.localScale = Vector3.Lerp(transform.localScale, _baseScale * 2.0f, Time.smoothDeltaTime * 0.5f);
        }
    }
}
