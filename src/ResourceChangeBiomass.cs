/*
 * Reasons a biomass amount changes, with byte values 0 to 9; values 2 to 6 have the same names and
 * numbers as in ResourceChangeAlloy.
 */
using Code.Client.Player;
using SYSALIN.Network;
using ExitGames.Client.Photon;
using UnityEngine;
using SYSALIN.UI;
using SYSALIN.Client;
using ResourceAssets;

public enum ResourceChangeBiomass : byte {
    CLONETUBE = 0,
    BIOMASS_DISPENSOR = 1,
    PLAYER_JOINED = 2,
    GAME_SESSION_PROGRESS_TRACKER_START = 3,
    PLAYER_LEFT = 4,
    QUEST = 5,
    DEBUG = 6,
    GAMESESSION_SETUP = 7,
    PickupItem = 8,
    KillEnemy = 9
}
