/*
 * Declares a static RewardHelpers class with no members, which cannot be instantiated because it
 * is static.
 */
namespace SYSALIN.Client.UserData
{
	public static class RewardHelpers
	{
	}
}
