using Gameplay.Utilities;

/// <summary>
/// A modifier source known only by its name, for code that adds and later removes its own
/// modifiers.
/// </summary>
public class SimpleModSource : IModifierSource
{
    public readonly string Name;

    public SimpleModSource(string name)
    {
        Name = name;
    }

    public override string ToString() => Name;
}
