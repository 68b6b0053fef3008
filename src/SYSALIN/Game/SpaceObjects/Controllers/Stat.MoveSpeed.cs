namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class Stat
    {
        /// <summary>
        /// The movement speed stat, as ships key their speed modifiers.
        /// </summary>
        public static readonly Stat MoveSpeed = new Stat("MoveSpeed", 1f);
    }
}
