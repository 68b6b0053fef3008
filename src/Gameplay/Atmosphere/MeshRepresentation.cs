/*
 * Holds a room's signed-distance data and answers distance queries at points given in the room's
 * local space.
 */
using System.Runtime.CompilerServices;
using SDF;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	public class MeshRepresentation
	{
		public SDFData _sdfData;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public float GetSignedDistanceValue(Vector3 localPoint) => this._sdfData.GetValue(localPoint);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSDFData(SDFData sdfData) => this._sdfData = sdfData;
	}
}
