/*
 * Basic access to an object's GameObject, Transform and destroyed flag, and its settable world
 * position and rotation.
 */
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Utils
{
	public partial interface IBaseObject : ISelfReferencingResourceAsset
	{
		GameObject GameObject { get; }
		Transform Transform { get; }
		bool IsDestroyed { get; }
		Vector3 WorldPosition { get; set; }
		Quaternion WorldRotation { get; set; }
	}
}
