public abstract partial class Setting<T>
{
    /// <summary>
    /// The value the setting was last saved with: the memento taken when editing began.
    /// </summary>
    public T saveValue => mementoValue;
}
