/// <summary>
/// Where on the avatar a piece of equipment sits.
/// </summary>
public enum EquipmentSlot
{
    Head = 0,
    Body,
    Back,
}
