/*
 * Fifteen titles, Apocrypha 0 to Avatar 14; each trailing number matches the value given by
 * declaration order.
 */
namespace SYSALIN.Client.PlayerData
{
    public enum PlayerTitle
    {
        Apocrypha,//0
        Neophyte,//1
        Acolyte,//2
        Believer,//3
        Zealot,//4
        Harbinger,//5
        Pilgrim,//6
        Aegis,//7
        Crusader,//8
        Curate,//9
        Apostle,//10
        Evangelist,//11
        Prophet,//12
        Mystic,//13
        Avatar//14
    }
}
