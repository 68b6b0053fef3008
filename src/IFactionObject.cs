/// <summary>
/// Something in the world that belongs to a faction; ping finders read its faction to decide
/// whether it may be pinged.
/// </summary>
public interface IFactionObject
{
    FactionInformation FactionInformation { get; }
}
