using UnityEngine;

public partial class InputManager
{
    /// <summary>
    /// Who takes the camera input of every camera, the latest request first.
    /// </summary>
    public readonly SYSALIN.CameraInputTarget AllCameras = new SYSALIN.CameraInputTarget();

    /// <summary>
    /// Who takes the main camera's input.
    /// </summary>
    public readonly SYSALIN.CameraInputTarget MainCamera = new SYSALIN.CameraInputTarget();

    /// <summary>
    /// The camera that renders the player's view into a buffer for the depth-of-field pass.
    /// </summary>
    public Camera BufferPlayerCamera;
}
