/// <summary>
/// The equipment set each avatar slot shows, by slot: with the jetpack on, and with nothing
/// equipped.
/// </summary>
public static class PlayerHandsSystem
{
    public static int[] JetpackArray = { 1, 1, 1 };

    public static int[] NoEquipmentSets = { 0, 0, 0 };
}
