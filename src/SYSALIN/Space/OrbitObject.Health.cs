namespace SYSALIN.Space
{
    /// <summary>
    /// An orbit object's health as the target selector reads it: the actor that owns the object.
    /// </summary>
    public partial class OrbitObject : SYSALIN.Game.SpaceObjects.Controllers.IHealth
    {
        public int OwningId => photonView != null ? photonView.OwnerActorNr : 0;
    }
}
