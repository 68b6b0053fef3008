namespace SYSALIN.Space
{
    /// <summary>
    /// One faction's rules as the faction table holds them: whether its members can be attacked.
    /// </summary>
    public partial class Faction
    {
        public int ID;
        public FactionData.AttackState attackState = FactionData.AttackState.attackable;

        /// <summary>
        /// The kind of faction, as the faction table sets it.
        /// </summary>
        public FactionEnum FactionType = FactionEnum.None;

        public Faction(int id)
        {
            ID = id;
        }

        /// <summary>
        /// A faction number read as its entry in the faction table.
        /// </summary>
        public static explicit operator Faction(int id)
        {
            return FactionData.s_Instance.FactionysLUTintoMbType[id];
        }

        public override string ToString()
        {
            return ID.ToString();
        }
    }
}
