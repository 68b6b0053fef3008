/*
 * Reasons an alloy amount changes, with fixed byte values 0 to 16. The values are explicit, so
 * each reason keeps its number even if entries are reordered; upper-case and mixed-case names
 * share one sequence.
 */
using Code.Client.Player;
using SYSALIN.Network;
using UnityEngine;
using Client.Player;
using SYSALIN.UI;
using ExitGames.Client.Photon;
using Opsive.Shared.Events;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.Client;
using ResourceAssets;

public enum ResourceChangeAlloy : byte {
    RECYCLE = 0,
    PRINT = 1,
    PLAYER_JOINED = 2,
    GAME_SESSION_PROGRESS_TRACKER_START = 3,
    PLAYER_LEFT = 4,
    QUEST = 5,
    DEBUG = 6,
    PLAYER_RANK_CHANGE = 7,
    GAME_STATE_INGAME_ENTER = 8,
    PRINT_CANCEL = 9,
    FABRICATORUPGRADE = 10,
    RecycleItem = 11,
    PickupItem = 12,
    DestroyShipItem = 13,
    KillEnemy = 14,
    ItemPurchased = 15,
    RepairShip = 16
}
