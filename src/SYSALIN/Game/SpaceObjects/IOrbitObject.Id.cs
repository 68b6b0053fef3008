namespace SYSALIN.Game.SpaceObjects
{
    public partial interface IOrbitObject
    {
        /// <summary>
        /// The object's network id.
        /// </summary>
        int GetId();
    }
}
