namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// The player's component of type T, on its object or a child, or null.
        /// </summary>
        public T GetCOM<T>() where T : class
        {
            return GetComponentInChildren<T>();
        }
    }
}
