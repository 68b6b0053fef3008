using System.Collections.Generic;

/// <summary>
/// The perks a player can take.
/// </summary>
public static class Perks
{
    /// <summary>
    /// The mission master perk.
    /// </summary>
    public enum MissionMaster
    {
        None,
        BiomassTap_1,
        BiomassTap_2
    }
}

/// <summary>
/// A player's chosen perks.
/// </summary>
public class PerkSelection
{
    public Perks.MissionMaster MissionMaster;
}

/// <summary>
/// A player's selected equipment: its perks.
/// </summary>
public class SelectedEquipmentData
{
    public readonly PerkSelection Perks = new PerkSelection();
}

/// <summary>
/// A room player's profile as the others see it: the equipment it selected.
/// </summary>
public class NetworkProfileData
{
    public readonly SelectedEquipmentData Equipment = new SelectedEquipmentData();
}

/// <summary>
/// The profile of each room player, kept by actor number, and what it selected.
/// </summary>
public static class ProfileDataExtension
{
    private static readonly Dictionary<int, NetworkProfileData> s_profiles = new Dictionary<int, NetworkProfileData>();

    /// <summary>
    /// The profile kept for the player, made empty the first time it is asked for.
    /// </summary>
    public static NetworkProfileData GetProfileData(this Photon.Realtime.Player player)
    {
        if (!s_profiles.TryGetValue(player.ActorNumber, out NetworkProfileData data))
        {
            data = new NetworkProfileData();
            s_profiles[player.ActorNumber] = data;
        }
        return data;
    }

    public static SelectedEquipmentData SelectedEquipment(NetworkProfileData data)
    {
        return data.Equipment;
    }
}
