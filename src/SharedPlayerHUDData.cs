using SYSALIN.Client;
using SYSALIN.Client.Player;
using SYSALIN.Client.PlayerData;
using SYSALIN.Game;
using SYSALIN.Space;
using FMOD.Studio;
using FMODUnity;
using Opsive.UltimateCharacterController.Camera;
using Photon.Pun;

/// <summary>
/// Player values that the HUD watches for change events.
/// </summary>
[System.Serializable]
public partial class SharedPlayerHUDData
{
    /// <summary>
    /// Each field is an EventVariable, so changes notify listeners.
    /// </summary>
    public EventVariable<bool> IsLeader;
    public EventVariable<int> Rank;
    public EventVariable<int> EndgameRank;
    public EventVariable<float> Hp;
    public EventVariable<bool> VoiceMuted;
    public EventVariable<ProjectionCosmetic> Projection;
    public EventVariable<ProjectionColorCosmetic> ProjectionColor;
    public EventVariable<bool> IsTalking;
    /// <summary>
    /// Max rank is flagged separately from Rank.
    /// </summary>
    public EventVariable<bool> IsMaxRank;
    /// <summary>
    /// None means no role has been assigned.
    /// </summary>
    public EventVariable<EPlayerRole> Role;
}
