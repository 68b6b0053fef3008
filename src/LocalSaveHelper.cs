/*
 * Names local save files. Each save lives in Application.persistentDataPath as the name plus
 * ".txt", and the constants are the base names callers pass. RemoveFile deletes such a file;
 * File.Delete does nothing when the file does not exist.
 */
using System.IO;
using DG.Tweening;
using UnityEngine;

public static class LocalSaveHelper
{
    /// <summary>
    /// Read once, when the class is first used.
    /// </summary>
    public static readonly string PATH = Application.persistentDataPath;

    public const string SHIP_LOADOUT = "ShipLoadout_";
    public const string PLAYER_LOADOUT = "PlayerLoadout";
    public const string PERKS = "Perks";
    public const string PLAYER_DATA = "PlayerData";
    public const string UNLOCK = "Unlocks";
    public const string UNSEEN = "UNSEEN";
    public const string CUSTOM_KEYBINDS = "CustomKeyBinds";
    public const string REWARDS = "REWARDS";
    public const string ACHIEVEMENT_COMPLETE = "ACHIEVEMENT_COMPLETE";
    public const string ACHIEVEMENT_CLAIMED = "ACHIEVEMENTS_CLAIMED";
    public const string METRICS = "METRICS";
    public const string METAQUESTS_COMPLETION_TIMES = "METAQUESTS_COMPLETION_TIMES";
    public const string PRESERVED_SESSION = "PRESERVED_SESSION";
    public const string BLOCKED_PLAYER_LIST = "BLOCKED_PLAYERS";


    public static void RemoveFile(string name)
    {
        string savePath = PATH + "/" + name + ".txt";

        File.Delete(savePath);
    }

}
