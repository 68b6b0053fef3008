namespace SYSALIN.Space
{
    /// <summary>
    /// One faction's rules as the faction table holds them: whether its members can be attacked.
    /// </summary>
    public class Faction
    {
        public int ID;
        public FactionData.AttackState attackState = FactionData.AttackState.attackable;

        public Faction(int id)
        {
            ID = id;
        }
    }
}
