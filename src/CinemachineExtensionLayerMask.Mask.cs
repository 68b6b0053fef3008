using UnityEngine;

/// <summary>
/// The layers this extension gives the camera, as its readers take them.
/// </summary>
public partial class CinemachineExtensionLayerMask
{
    public LayerMask cullingMask => _layers;
}
