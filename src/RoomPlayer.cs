using ExitGames.Client.Photon;
using Photon.Pun;
using SYSALIN.Game;
using SYSALIN.Space;
using ResourceAssets;
using SYSALIN.Objects;
using SYSALIN.Profile;
using SYSALIN.Ship.Modules;

//useful when we need an individual player's data
public partial class RoomPlayer
{
    /// <summary>
    /// Player id within the room.
    /// </summary>
    public int ID;
    public string Name;
    /// <summary>
    /// Rank fits in a byte, which limits it to 0 to 255.
    /// </summary>
    public byte Rank;
    /// <summary>
    /// Endgame rank is held separately, as an int.
    /// </summary>
    public int EndgameRank;
}
