/*
 * Pushes a rigidbody each physics step by the draft velocity of the room its RoomPoint finds,
 * scaled by forceMultiplier.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	public class AtmosphereForce : MonoBehaviour
	{
		public float forceMultiplier;
		public RoomPoint roomPoint;
		public Rigidbody rigidBody;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FixedUpdate()
		{
			if (this.roomPoint.TryGetAtmosphereValues(out AtmosphereValues values))
			{
				// VelocityChange adds straight to the velocity and ignores mass.
				this.rigidBody.AddForce(values.AtmosphericForce.Velocity * this.forceMultiplier, ForceMode.VelocityChange);
			}
		}
	}
}
