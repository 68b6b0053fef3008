/*
 * Prefixes 0 to 11; value 0, named by a lone underscore, is the default.
 */
namespace SYSALIN.Client.PlayerData
{
    public enum PlayerTitlePrefix
    {
        _,//0
        Apprentice,//1
        Ensign,//2
        Petty_Ensign,//3
        Junior_Staff,//4
        Specialist,//5
        Senior_Staff,//6
        Chief,//7
        Chief_Petty,//8
        Vice,//9
        Master,//10
        Grand//11
    }
}
