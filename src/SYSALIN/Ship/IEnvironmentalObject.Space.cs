namespace SYSALIN.Ship
{
    public partial interface IEnvironmentalObject
    {
        /// <summary>
        /// The hull room the object is in; null outside every room.
        /// </summary>
        SYSALIN.Ship.Hull.HullRoom CurrentSpace => (this as UnityEngine.Component) != null ? ((UnityEngine.Component)this).GetComponentInParent<SYSALIN.Ship.Hull.HullRoom>() : null;
    }
}
