/*
 * Enables the listed scripts while the main camera is closer than distance and disables them
 * otherwise, checking once per frame.
 */
using UnityEngine;

namespace SYSALIN.Client.UI
{
    public class MonoBehaviourProximityViewToggle : MonoBehaviour
    {
        [SerializeField]
        public MonoBehaviour[] scripts;
        [SerializeField]
        public float distance;

        public bool _currentlyVisible;


        public void Update()
        {
            // With no main camera, the scripts keep their last state.
            if (Camera.main == null)
            {
                return;
            }
            
            var dist = Vector3.Distance(transform.position, Camera.main.transform.position);

            // The comparison is strict, so at exactly distance the scripts are disabled.
            if (dist < distance)
            {
                SetVisibility(true);
            }
            else
            {
                SetVisibility(false);
            }
        }

        public void SetVisibility(bool visible)
        {
            // Scripts are only touched when visibility changes. Since _currentlyVisible starts
            // false, the first frame out of range leaves the scripts as they were.
            if(_currentlyVisible == visible) return;
            
            _currentlyVisible = visible;
            
            foreach(var script in scripts)
            {
                script.enabled = visible;
            }
        }
    }
}
