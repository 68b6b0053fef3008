using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// A camera's exposure: automatic, or a manual value from 0 (darkest) to 1 (brightest).
    /// </summary>
    public class CameraExposureController : MonoBehaviour
    {
        public bool AutoExposureEnabled = true;

        [SerializeField]
        public float _exposure01 = .5f;

        public float Exposure01
        {
            get => _exposure01;
            set => _exposure01 = Mathf.Clamp01(value);
        }
    }
}
