/*
 * Declares two static classes, ClassifierExtensions and ClassifiersLoader, neither with any
 * members.
 */
namespace SYSALIN.Client.Quests
{
	public static class ClassifierExtensions
	{
	}

	public static class ClassifiersLoader
	{
	}
}
