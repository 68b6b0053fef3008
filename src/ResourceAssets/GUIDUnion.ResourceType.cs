using SYSALIN.Ship.Object;

public partial struct GUIDUnion
{
    /// <summary>
    /// The id of a ship resource kind: the id named after it.
    /// </summary>
    public static GUIDUnion From(ResourceType resourceType) => Parse(resourceType.ToString());
}
