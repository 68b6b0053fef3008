using System.Collections.Generic;

/// <summary>
/// Which equipment models each player's avatar shows, by player, slot and equipment type.
/// </summary>
public class AvatarManager
{
    public static readonly AvatarManager INSTANCE = new AvatarManager();

    /// <summary>
    /// The equipment set and model shown, by player id, slot and equipment type.
    /// </summary>
    public readonly Dictionary<(int player, EquipmentSlot slot, ushort type), (ushort set, ushort model)> shown =
        new Dictionary<(int player, EquipmentSlot slot, ushort type), (ushort set, ushort model)>();

    /// <summary>
    /// Shows the set and model in the slot when enabled, else removes the slot's equipment;
    /// returns whether anything changed. Force applies it even when it looks the same.
    /// </summary>
    public bool Toggle(int playerId, EquipmentSlot slot, ushort equipmentTypeIndex, ushort equipmentSetIndex, ushort equipmentModelIndex, bool enable, bool force)
    {
        var key = (playerId, slot, equipmentTypeIndex);
        if (enable)
        {
            var value = (equipmentSetIndex, equipmentModelIndex);
            if (!force && shown.TryGetValue(key, out var current) && current == value)
            {
                return false;
            }

            shown[key] = value;
            return true;
        }

        return shown.Remove(key) || force;
    }
}
