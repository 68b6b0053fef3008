/*
 * Byte-backed objective kinds numbered 0 to 13 in order, so Generic is zero and Boss is one.
 */
namespace ResourceAssets
{
    public enum ObjectiveType : byte
    {
        Generic,
        Boss,
        Ambush,
        Cleanse,
        Desecration,
        Download,
        Infestation,
        Interdiction,
        PriorityTargets,
        Protect,
        Raid,
        Salvage,
        Strike,
        Survivor,
    }
}
