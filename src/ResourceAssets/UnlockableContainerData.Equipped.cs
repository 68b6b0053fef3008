public partial class UnlockableContainerData
{
    /// <summary>
    /// The item worn from the container now, set by whoever equips it; null while none is.
    /// </summary>
    public UnityEngine.Object Equipped;
}
