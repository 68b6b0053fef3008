/*
 * A Cinemachine extension that, at the Finalize stage of each virtual camera update, replaces the
 * camera state's culling mask with the stored layers.
 */
using Cinemachine;
using UnityEngine;

public partial class CinemachineExtensionLayerMask : CinemachineExtension
{
    [SerializeField]
    private LayerMask _layers;
    /// <summary>
    /// Takes effect at the next Finalize stage.
    /// </summary>
    public void SetLayers(LayerMask mask)
    {
        _layers = mask;
    }

    protected override void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
    {
        if (stage == CinemachineCore.Stage.Finalize)
            state.CullingMask = _layers;
    }
}
