/*
 * Rank tiers by value, from None 0 through Favor 6.
 */
namespace SYSALIN.Client.PlayerData
{
    public enum RankColor
    {
        None,//0
        Bronze,//1
        Silver,//2
        Gold,//3
        Platinum,//4
        Diamond,//5
        Favor//6
    }
}
