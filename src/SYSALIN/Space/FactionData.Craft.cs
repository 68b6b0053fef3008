namespace SYSALIN.Space
{
    public partial class FactionData
    {
        /// <summary>
        /// The faction number of one craft (0: neutral).
        /// </summary>
        public int ID;

        public FactionData()
        {
        }

        public FactionData(int id)
        {
            ID = id;
        }

        /// <summary>
        /// Crafts of two different factions, neither neutral, are enemies.
        /// </summary>
        public bool IsEnemy(FactionData other) => other != null && !IsFriendly(ID, other.ID) && ID != 0 && other.ID != 0;

        /// <summary>
        /// A craft of another faction that is neutral.
        /// </summary>
        public bool IsNeutral(FactionData other) => other != null && !IsFriendly(ID, other.ID) && other.ID == 0;
    }
}
