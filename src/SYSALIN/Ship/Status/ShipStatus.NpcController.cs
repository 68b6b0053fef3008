using Gameplay.NPC.AI;

public partial class ShipStatus
{
    /// <summary>
    /// The NPC controller of the ship this status sits on; null on a ship no NPC drives.
    /// </summary>
    public NpcControllerOwner OwnerShipNpcController => GetComponentInParent<NpcControllerOwner>();
}
