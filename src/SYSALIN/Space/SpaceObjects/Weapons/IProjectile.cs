/*
 * A spacecraft launched by an owner, optionally naming the player who fired it.
 */
using Photon.Realtime;

namespace SYSALIN.Space.SpaceObjects.Weapons
{
	public interface IProjectile : ISpaceCraft
	{
		SpaceCraft Owner { get; set; }
		void Launch(SpaceCraft owner, Player playerWhoFired = null);
	}
}
