/*
 * Unity component that holds one serialized camera transform reference.
 */
namespace VFX
{
	public class AlignToCamera : UnityEngine.MonoBehaviour
	{
		public UnityEngine.Transform cameraTransform;
	}
}
