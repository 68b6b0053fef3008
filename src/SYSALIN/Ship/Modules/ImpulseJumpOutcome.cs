using UnityEngine;

namespace SYSALIN.Ship.Modules
{
	public enum ImpulseJumpOutcome
	{
		/// <summary>
		/// The only listed outcome that means flight started; the others give a reason it could not
		/// start or that the ship is in transit.
		/// </summary>
		ImpulseFlightStarted,
		CantFlyNoTarget,
		CantFlyNoImpulse,
		CantFlyNoImpulsePower,
		CantFlyNoExitVector,
		InTransit,
		CantFlyNoHelm,
		CantFlyImpulseNotCharging,
		CantFlyImpulsePartiallyCharging
	}
}
