/// <summary>
/// Values of the local user that concern the game server.
/// </summary>
public static class UserArchetypeServerStorage
{
    /// <summary>
    /// The ID of the server or session the user joined through; empty when none.
    /// </summary>
    public static readonly ArchetypeValue<string> JoinedById = new ArchetypeValue<string> { Value = string.Empty };
}
