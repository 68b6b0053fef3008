namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// True while a player sits in one of the module's chairs.
        /// </summary>
        public bool isSeated
        {
            get
            {
                foreach (var chair in GetComponentsInChildren<TakeoverChair>())
                {
                    if (chair.HasOccupant)
                        return true;
                }
                return false;
            }
        }
    }
}
