namespace Gameplay.Carryables
{
    /// <summary>
    /// Something that holds a carryable.
    /// </summary>
    public interface IWithCarryable
    {
        Carryable carryable { get; }
    }
}
