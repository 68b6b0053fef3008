using SYSALIN.Objects;

namespace SYSALIN.Game.Scenarios
{
    public partial class SessionProvider
    {
        /// <summary>
        /// The session's objects: those of the player ship.
        /// </summary>
        public ObjectData ObjData => new ObjectData(PlayerShip.ObjData != null ? PlayerShip.ObjData.transform : null);
    }
}
