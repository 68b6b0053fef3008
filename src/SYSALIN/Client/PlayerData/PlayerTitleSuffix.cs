namespace SYSALIN.Client.PlayerData
{
    public enum PlayerTitleSuffix
    {
        _,//0
        I,//1
        II,//2
        III//3
    }
}
