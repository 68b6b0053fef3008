/// <summary>
/// Names of the events sent through the Opsive event handler; each name is its own text.
/// </summary>
public static class EventNames
{
    public const string ACTOR_MUTE = "ACTOR_MUTE";
    public const string INPUT_DEVICES_CHANGED = "INPUT_DEVICES_CHANGED";
    public const string c_ShipElectricity_RemoveLoad_GameObjectInt = "ShipElectricity_RemoveLoad";
    public const string c_CharacterA_OnUseOnNetwork_C_CarryableObject = "CharacterA_OnUseOnNetwork";
}
