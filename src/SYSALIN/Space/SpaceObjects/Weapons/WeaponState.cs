/*
 * A weapon's cycle: idle, moving between idle and primed, primed, and firing.
 */
namespace SYSALIN.Space.SpaceObjects.Weapons
{
	public enum WeaponState
	{
		Idle,
		TransitioningToIdle,
		TransitioningToPrimed,
		Primed,
		Firing
	}
}
