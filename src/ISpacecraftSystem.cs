/// <summary>
/// A system a spacecraft carries (power, shields, payload launcher...): the spacecraft keeps one
/// of each kind and hands it out by type.
/// </summary>
public interface ISpacecraftSystem
{
}
