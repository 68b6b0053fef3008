/*
 * Player state the HUD shows, with each value wrapped in an EventVariable: leader flag, ranks,
 * health, voice mute, projection cosmetics, talking, max rank and role. Every field starts with a
 * new EventVariable, so none is null after construction.
 */
using SYSALIN.Client;
using SYSALIN.Client.Player;
using SYSALIN.Client.PlayerData;
using SYSALIN.Game;
using SYSALIN.Space;
using FMOD.Studio;
using FMODUnity;
using Opsive.UltimateCharacterController.Camera;
using Photon.Pun;

[System.Serializable]
public partial class SharedPlayerHUDData
{
    public EventVariable<bool> IsLeader = new EventVariable<bool>();
    public EventVariable<int> Rank = new EventVariable<int>();
    public EventVariable<int> EndgameRank = new EventVariable<int>();
    public EventVariable<float> Hp = new EventVariable<float>();
    public EventVariable<bool> VoiceMuted = new EventVariable<bool>();
    public EventVariable<ProjectionCosmetic> Projection = new EventVariable<ProjectionCosmetic>();
    public EventVariable<ProjectionColorCosmetic> ProjectionColor = new EventVariable<ProjectionColorCosmetic>();
    public EventVariable<bool> IsTalking = new EventVariable<bool>();
    public EventVariable<bool> IsMaxRank = new EventVariable<bool>();
    public EventVariable<EPlayerRole> Role = new EventVariable<EPlayerRole>();
}
