/// <summary>
/// What the ship spawn screen remembers between screens: the ship chosen last, or
/// GUIDUnion.zero while none has been chosen.
/// </summary>
public static class HSVSpawnManager
{
    public static GUIDUnion lastSelectedShipGUID = GUIDUnion.zero;
}
