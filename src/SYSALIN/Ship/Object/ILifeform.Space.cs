namespace SYSALIN.Ship.Object
{
    public partial interface ILifeform
    {
        /// <summary>
        /// The hull room the lifeform is in; null outside every room.
        /// </summary>
        SYSALIN.Ship.Hull.HullRoom CurrentSpace => (this as UnityEngine.Component) != null ? ((UnityEngine.Component)this).GetComponentInParent<SYSALIN.Ship.Hull.HullRoom>() : null;

        /// <summary>
        /// Whether this is the lifeform controlled on this client.
        /// </summary>
        bool IsLocalPlayer => IsLocalPlayerAssigned;
    }
}
