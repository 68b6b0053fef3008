using SYSALIN.Network;

public partial class SittingInChair
{
    private ItemUser _itemUser;

    /// <summary>
    /// The seated character's item user, on the character object.
    /// </summary>
    public ItemUser m_ItemUser => _itemUser != null ? _itemUser : (_itemUser = ItemUser.Obtain(gameObject));

    /// <summary>
    /// Published when this ability is destroyed; the listener set up on start stops the ability on it.
    /// </summary>
    public readonly Channel OnDestroyed = new Channel();
}
