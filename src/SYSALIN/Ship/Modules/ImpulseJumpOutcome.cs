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
		CantFlyImpulsePartiallyCharging,

		/// <summary>
		/// What an attempted jump came to: the engines discharged, a void jump started, or the
		/// request was not a jump at all.
		/// </summary>
		DischargeEngines,
		StartVoidJump,
		NotAJump
	}
}
