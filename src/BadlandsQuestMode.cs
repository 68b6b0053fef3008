/// <summary>
/// The badlands quest mode, a boss fight; its name keys its GUID in GuidLookup.
/// </summary>
public class BadlandsQuestMode
{
}
