/*
 * Tracks and reports whether the session uses mods. RegisterSessionMod stores the type that
 * ModdingManager returns, which IsCurrentSessionModded compares against none.
 * PublishModRoomProperty writes the dev-setup flag into the current Photon room's custom
 * properties. PrintModdedRoomInfo logs the modded state, may show a red alert prefab and posts one
 * warning notification chosen by which dev mode is in use.
 */
using System;
using Photon.Pun;
using System.Collections;
using Code.UI;
using Code.Utilities;
using ExitGames.Client.Photon;
using UnityEngine;
using SYSALIN.Game.Player;

public static class ModdingUtils
{
    /// <summary>
    /// Starts as none, so the session counts as unmodded until RegisterSessionMod runs while a
    /// manager exists.
    /// </summary>
    public static ModdingType SessionModdingType = ModdingType.none;
    /// <summary>
    /// If you call this from a script, it will mark the current session as modded.
    /// </summary>
    public static void RegisterSessionMod()
    {
        // Without a ModdingManager instance, both register calls do nothing.
        if (ModdingManager.Instance != null)
            SessionModdingType = ModdingManager.Instance.RegisterSessionMod();
    }

    public static void RegisterLocalMod()
    {
        if (ModdingManager.Instance != null)
            ModdingManager.Instance.RegisterLocalModUse();
    }
    
    public static void PublishModRoomProperty()
    {
        // No local client means there is no room to write to, so nothing is published.
        if (PhotonPALManager.localClient is null)
            return;
        
        var h = new ExitGames.Client.Photon.Hashtable();
        
        // Any of the three dev modes sets the flag true, and an unmodded session sets it false. A
        // modded session without those dev modes leaves the key out of the update entirely.
        if (ModdingManager.IsSSDevModUsed || ModdingManager.IsUseDevModUsed || ModdingManager.IsPALDevModUsed)
            h[NetworkedPlayer.RoomPropertyDevSetup] = true;
        else if (ModdingUtils.SessionModdingType == ModdingType.none)
            h[NetworkedPlayer.RoomPropertyDevSetup] = false;
        
        PhotonPALManager.localClient.CurrentRoom.SetCustomProperties(h);
    }

    public static bool IsCurrentSessionModded()
    {
        return ModdingUtils.SessionModdingType != ModdingType.none;
    }

    public static void PrintModdedRoomInfo()
    {
        Debug.Log($"[Modding Debug] Current Room is modded: {IsCurrentSessionModded()}");
        // The alert appears only when a dev mode is on in a room that IsMultiplayerDev does not
        // report as dev, on a client that is not master and has no alert open; setting the flag
        // stops a second alert.
        if ((ModdingManager.IsSSDevModUsed || ModdingManager.IsUseDevModUsed || ModdingManager.IsPALDevModUsed) &&
            !PhotonPALManager.localClient.CurrentRoom.IsMultiplayerDev())
        {
            if (!PhotonNetwork.IsMasterClient && ModdingManager.IsNotificationOpen == false)
            {
                GameObject redalert = UnityEngine.Object.Instantiate(PrefabUtility.ModdingRedAlert, null);
                redalert.gameObject.SetActive(true);
                ModdingManager.IsNotificationOpen = true;
            }
        }

        // The text checks the dev modes in a fixed order (SS, Use, PAL, NPY) and then the plain
        // modded state; if none apply, the message is null. NPY appears only here, not in the
        // alert or room-flag checks.
        NotificationProvider.NewNotification(new Notification
        {
            maxDuration = 15f,
            message = ModdingManager.IsSSDevModUsed
                ? "<color=red>[PAL SAYS]: </color><color=white><color=red>[WARNING]</color> A Dev-Mode has been enabled!<br> SS Variables are in effect. This may cause a downhill chain of unexpected events such as crashing or corruption. You have been warned!</color>"
                : ModdingManager.IsUseDevModUsed
                    ? "<color=red>[PAL SAYS]: </color><color=white><color=red>[WARNING]</color> A Dev-Mode has been enabled, <color=red>Use</color> variables are in effect. This may cause a downhill chain of unexpected events such as crashing or corruption. You have been warned!<br><notextdev><color=purple><b>- Orven</b></color></notextdev></color>"
                    : ModdingManager.IsPALDevModUsed
                        ? "<color=red>[PAL SAYS]: </color><color=white><color=red>[WARNING]</color> A Dev-Mode has been enabled, <color=red>PAL</color> variables are in effect. This may cause a downhill chain of unexpected events such as crashing or corruption. You have been warned!<br><notextdev><color=purple><b>- Orven</b></color></notextdev></color>"
                        : ModdingManager.IsNPYDevModUsed
                            ? $"<color=red>[PAL SAYS]: </color><color=white><color=red>[WARNING]</color> A Dev-Mode has been enabled, variables are in effect. This may cause a downhill chain of unexpected events such as crashing or corruption. You have been warned!<br><notextdev><color={Code.Utilities.HexTable.Kiwi}><b>- Tamsin</b></color></notextdev></color>"
                            : ModdingUtils.IsCurrentSessionModded()
                                ? "<color=red>[PAL SAYS]: </color><color=white><color=red>[WARNING]</color> Hosting a session with mods. This may cause unstable connections!</color>"
                                : null,
            setColor = true
        });
    }
}
