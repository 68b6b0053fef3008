/*
 * Component marked obsolete that declares no fields or methods.
 */
namespace VFX
{
	[System.Obsolete]
	public class ObjectScalerOverTime : UnityEngine.MonoBehaviour
	{
	}
}
