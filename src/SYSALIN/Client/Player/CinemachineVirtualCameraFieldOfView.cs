/*
 * Scales the field of view with game time speed: one frame after start it subscribes to
 * time-multiplier changes and on each rewrites the post-processing volume's lens from the virtual
 * camera's own field of view, unsubscribing on destroy.
 */
using System.Collections;
using SYSALIN.Utils;
using Cinemachine;
using UnityEngine;

namespace SYSALIN.Client.Player
{
    public class CinemachineVirtualCameraFieldOfView : MonoBehaviour
    {
        [SerializeField]
        public CinemachineVirtualCamera CinemachineVirtualCamera;

        public IEnumerator Start()
        {
            yield return null;
            GameLoopManager.GameInformation.TimeMultiplierChanged -= UpdateFov;
            // Removing first keeps at most one subscription of this handler.
            GameLoopManager.GameInformation.TimeMultiplierChanged += UpdateFov;
        }

        public void OnDestroy()
        {
            GameLoopManager.GameInformation.TimeMultiplierChanged -= UpdateFov;
        }

        public void UpdateFov()
        {
            PostProcessingHelper.GetOrCreateVolume().ModifyLens(ModifyLensFov);
        }

        public LensSettings ModifyLensFov(LensSettings lens)
        {
            var inverselyProportionalTS = Mathf.Max(Shared.Game.Time.InverselyProportionalTimescale,0.5f);
            // Timescale is clamped to at least 0.5 and Mathf.Lerp clamps t to 0..1. Example: 0.5
            // gives Lerp(2, 1, 0.5) = 1.5, so 1.5 times the base field of view; 1 or more gives
            // the base value.
            lens.FieldOfView = CinemachineVirtualCamera.m_Lens.FieldOfView * Mathf.Lerp(1 / inverselyProportionalTS, 1, inverselyProportionalTS);
            return lens;
        }
        
        public float FieldOfView()
        {
            return PostProcessingHelper.GetOrCreateVolume().GetLens().FieldOfView;
        }
    }
}
