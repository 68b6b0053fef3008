/*
 * Two obstacle kinds, W and S, for the cryptics.
 */
namespace Code.Gameplay.Cryptics
{
	public enum ObstacleType
	{
		W,
		S
	}
}
