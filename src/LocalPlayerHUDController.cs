/*
 * Feeds a LocalPlayerHUDData from the local player's game components and from network room events.
 * Bind stores the player and finds its health and atmosphere trackers. It then hooks handlers that
 * read current values from those components and push them into the data's event variables, and
 * views subscribed to the data react to those pushes. Bind also registers with Photon, so each
 * room or player change recomputes captain status. Dispose removes the hooks and clears listeners
 * on several data variables, and it dereferences the health and atmosphere components without
 * checking them.
 */
using SYSALIN.Game.Player;
using SYSALIN.Ship.Hull;
using System;
using System.Collections;
using System.Security.Principal;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;
using SYSALIN.Ship.Modules;
using Photon.Realtime;
using Photon.Pun;
using DG.Tweening;
using SYSALIN.Client.PlayerData;
using BufferedEvents.Impacts;

public partial class LocalPlayerHUDController : IInRoomCallbacks, IDisposable
{
    /// <summary>
    /// Must be assigned before Bind, which uses RedAlertState and CheckIsCaptain on it.
    /// </summary>
    public LocalPlayerHUDData Data;
    public CharacterAtmosphericDataTracker atmosphereData;
    public SYSALIN.Game.Player.Player player;
    public CustomCharacterHealth customHealth;

    public void OnDamaged(Gameplay.Damage.DamageType damageType, ImpactSize s)
    {
        // Drops the impact size and forwards only the damage type. Dispose sets OnDamaged to null,
        // so the invoke is null-conditional.
        Data.OnDamaged?.Invoke(damageType);
    }

    public void SpeechDetected(string cloudID, bool state)
    {
        // The cloud ID is ignored, so any speaking-status change reported to this handler sets
        // IsTalking.
        Data.IsTalking.SendEvent(state);
    }

    #region Updates
    /// <summary>
    /// Both event arguments are ignored. The value sent is customHealth.HP as read at call time.
    /// </summary>
    public void UpdateHp(float arg1, float arg2)
    {
        Data.Hp.SendEvent(customHealth.HP);
    }

    /// <summary>
    /// Uses the player passed with the event rather than the stored field, and pushes both the
    /// jetpack flag and the fuel percent.
    /// </summary>
    public void JetpackStateChanged(SYSALIN.Game.Player.Player player, bool arg2)
    {
        Data.HasJetpack.SendEvent(player.jetpack.HasJetpack);
        Data.JetpackTank.SendEvent(player.jetpack.OverallFuelPercent);
    }

    public void UpdateOxygen()
    {
        Data.AtmosphericOxygen.SendEvent(atmosphereData.AtmosphericOxygenExposurePerSecond);
    }

    public void UpdateTemperature()
    {
        // The cast truncates toward zero, so 293.8 kelvin is sent as 293.
        Data.Temperature.SendEvent((int)atmosphereData.TemperatureKelvin);
    }

    public void UpdateOxygenTank()
    {
        // Sends the jetpack's overall fuel percent, the same value JetpackStateChanged pushes.
        Data.JetpackTank.SendEvent(player.jetpack.OverallFuelPercent);
    }
    #endregion

    #region Photon callbacks
    public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
    {
        // Each of these Photon room callbacks ignores its arguments and only re-runs
        // CheckIsCaptain.
        Data.CheckIsCaptain();
    }

    public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
    {
        Data.CheckIsCaptain();
    }

    public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {
        Data.CheckIsCaptain();
    }

    public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
    {
        Data.CheckIsCaptain();
    }

    public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
    {
        Data.CheckIsCaptain();
    }
    #endregion

    #region Binding
    /// <summary>
    /// Hooks the HUD data up to the player: its health, atmosphere, jetpack, speech, red alert
    /// and room changes; Dispose undoes it.
    /// </summary>
    public void Bind(SYSALIN.Game.Player.Player localPlayer)
    {
        player = localPlayer;
        // Both components are fetched first, and each one's subscriptions below run only if it was
        // found.
        customHealth = player.GetComponent<CustomCharacterHealth>();
        atmosphereData = player.GetComponent<CharacterAtmosphericDataTracker>();
        player.ReplacedBy += ReplacedBy;
        // Assumes the player has a jetpack, because its event is dereferenced directly.
        player.jetpack.OnStateChange.SubscribeToAction(JetpackStateChanged);
        if (customHealth != null)
        {
            customHealth.OnHPChanged.SubscribeToAction(UpdateHp);
            customHealth.OnDamageTaken += OnDamaged;
        }
        if (atmosphereData != null)
        {
            atmosphereData.OnAtmosphericOxygenExposureChanged += UpdateOxygen;
            atmosphereData.OnTemperatureChanged += UpdateTemperature;
        }
        SubtitlesVoiceController.onSpeakingStatusChanged += SpeechDetected;
        RedAlertWidgetUI.RedAlertStateUpdated += Data.RedAlertState.SendEvent;
        // Registers this object with Photon so that the IInRoomCallbacks methods above are called.
        PhotonNetwork.AddCallbackTarget(this);
        // Computes the initial captain state, since the callbacks fire only on later changes.
        Data.CheckIsCaptain();
    }
    #endregion

    #region Dispose/Closing
    public void Dispose()
    {
        player.ReplacedBy -= ReplacedBy;
        player.jetpack.OnStateChange.UnsubscribeToAction(JetpackStateChanged);
        customHealth.OnHPChanged.UnsubscribeToAction(UpdateHp);



        // Assigning null removes every subscriber to OnDamaged, not only this controller's
        // forwarding.
        Data.OnDamaged = null;
        customHealth.OnDamageTaken -= OnDamaged;
        PhotonNetwork.RemoveCallbackTarget(this);

        atmosphereData.OnAtmosphericOxygenExposureChanged -= UpdateOxygen;
        atmosphereData.OnTemperatureChanged -= UpdateTemperature;
        player.jetpack.OnStateChange.UnsubscribeToAction(JetpackStateChanged);

        SubtitlesVoiceController.onSpeakingStatusChanged -= SpeechDetected; ;

        RedAlertWidgetUI.RedAlertStateUpdated -= Data.RedAlertState.SendEvent;

        // ClearListeners removes all listeners, including those that views subscribed to the data.
        Data.JetpackTank?.ClearListeners();
        Data.AtmosphericOxygen?.ClearListeners();
        Data.VoiceMuted?.ClearListeners();

        Data.HasJetpack?.ClearListeners();
        Data.Temperature?.ClearListeners();


        Data.MuteOthers?.ClearListeners();

        Data.IsSelfMuted?.ClearListeners();
    }
    #endregion
}
