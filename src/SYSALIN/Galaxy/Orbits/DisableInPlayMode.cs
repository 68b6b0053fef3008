/*
 * Declares an empty MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;

namespace SYSALIN.Galaxy.Orbits
{
	public class DisableInPlayMode : MonoBehaviour
	{
	}
}
