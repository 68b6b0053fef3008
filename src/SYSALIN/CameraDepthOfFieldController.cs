using Cinemachine;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// The depth of field of a virtual camera: whether it is on and how strong, from 0 to 1. It
    /// sits last in the camera's pipeline and leaves the camera's position and aim as they are.
    /// </summary>
    public class CameraDepthOfFieldController : CinemachineComponentBase
    {
        public bool EnableDOF;

        [SerializeField]
        public float _currentDofValue;

        public float CurrentDofValue
        {
            get => _currentDofValue;
            set => _currentDofValue = Mathf.Clamp01(value);
        }

        public override CinemachineCore.Stage Stage => CinemachineCore.Stage.Finalize;

        public override void MutateCameraState(ref CameraState curState, float deltaTime)
        {
        }
    }
}
