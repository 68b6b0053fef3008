public partial interface IUnlockableDataContainer
{
    /// <summary>
    /// The item worn from this container now; null while none is.
    /// </summary>
    UnityEngine.Object Equipped => Data.Equipped;
}
