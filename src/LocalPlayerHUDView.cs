/*
 * Specialises the player HUD for the local player, adding health percentage text, oxygen and
 * temperature readouts and voice-mute option buttons. The constructor runs SetupVE, which finds
 * the extra elements and subscribes view methods to the local data's variables, and then Init for
 * the base subscriptions. This class's data field hides the base one and is set first, because
 * SetupVE wires the option buttons to its Try methods before Init stores the base reference.
 */
using UnityEngine;
using UnityEngine.UIElements;
using TMPro;
using System;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Hull;
using Photon.Pun;
using Gameplay.Damage;
using UI.MainHUD;

public class LocalPlayerHUDView : BasePlayerHUD
{
    public const string OXYGEN_DEPLETED = "oxygen-depleted";

    public VisualElement voiceMuteStatus, hpIcon;

    public HUDResourceVE oxygenResource, temperature;
    public VisualElement muteSelfState; //radial

    public UnityEngine.UIElements.Label oxygenLabel;
    public VisualElement oxygenPanel;
    public VisualElement oxygenBar;

    public UnityEngine.UIElements.Button muteSelfButton;
    public UnityEngine.UIElements.Button unmuteSelfButton;
    public UnityEngine.UIElements.Button muteAll;
    public UnityEngine.UIElements.Button unmuteAll;

    public Label hpLabel;

    /// <summary>
    /// Hides the base field of the same name. After Init, both fields refer to the same object.
    /// </summary>
    public LocalPlayerHUDData data;

    /// <summary>
    /// Holds the repeating label reset that starts when a jetpack appears. It is paused when the
    /// jetpack goes away.
    /// </summary>
    public IVisualElementScheduledItem barReturnToNormal;

    public LocalPlayerHUDView(VisualElement container, LocalPlayerHUDData data)
    {
        this.data = data; SetupVE(container); Init(data);
    }

    #region Updates
    /// <summary>
    /// Adds "damaged" to the red alert element whose name equals the damage type's enum name.
    /// Nothing here removes the class again.
    /// </summary>
    public void ShowDamage(DamageType damageType)
    {
        //alert widget;
        RedAlertWidgetUI.GetRoot().Q<VisualElement>(damageType.ToString()).AddToClassList("damaged");
    }

    public override void UpdateHealthVisual(float percentageValue)
    {
        base.UpdateHealthVisual(percentageValue);

        // Truncates before padding to three digits, so 0.075 becomes "007%" and 1.0 becomes
        // "100%".
        hpLabel.text = $"{((int)(percentageValue * 100f)).ToString("D3")}%";

        // Calls DetermineColor with its default arguments, unlike the base method, which passes
        // the colour-scheme flag.
        hpIcon.style.unityBackgroundImageTintColor = new StyleColor(DetermineColor(percentageValue));
    }

    /// <summary>
    /// When true, the label shows an attaching message, and the scheduled item replaces it later.
    /// When false, the schedule is paused and the label keeps the tank text until another update
    /// rewrites it.
    /// </summary>
    public void ToggleOxygenTank(bool state)
    {
        oxygenResource.valueLabel.text = state ? "-Attaching-" : "[Oxygen Tank]";

        // The schedule values are in milliseconds: the first run comes 2000 ms after attaching,
        // and later runs repeat every 1000 ms. Each run picks the jetpack or oxygen name from the
        // current exposure state.
        if (state) barReturnToNormal = oxygenResource.valueLabel.schedule.Execute(() => oxygenResource.valueLabel.text = data.ExposureState.State.Equals("jetpack") ? UIColorSettings.GetResourceName(EResourceName.Jetpack) : UIColorSettings.GetResourceName(EResourceName.Oxygen)).Every(1 * 1000).StartingIn(2 * 1000); //Needs to return to normal after 2 seconds
        else barReturnToNormal?.Pause();
    }

    public void UpdateTemperature(int obj)
    {
        temperature.valueLabel.text = UIColorSettings.GetTemperatureResourceName(obj);
    }
    #endregion

    #region Setup
    public override void SetupVE(VisualElement container)
    {
        // Runs first so that root exists, because SetOptionButton searches under it.
        base.SetupVE(container);

        muteSelfButton = SetOptionButton("BTN_Action_1", data.TryMuteSelf);
        unmuteSelfButton = SetOptionButton("BTN_Action_2", data.TryUnmuteSelf);
        muteAll = SetOptionButton("BTN_Action_3", data.TryMuteAll);
        unmuteAll = SetOptionButton("BTN_Action_4", data.TryUnmuteAll);

        voiceMuteStatus = container.Q<VisualElement>("VolumeControl");

        // Both lookups search inside the base icon element, so that element must have been found.
        hpIcon = icon.Q<VisualElement>("Icon");
        hpLabel = icon.Q<Label>("TXT_HP");

        oxygenResource = container.Q<HUDResourceVE>("oxygen-resource");
        temperature = container.Q<HUDResourceVE>("temperature-resource");
        oxygenPanel = container.Q<VisualElement>("oxygen-panel");
        oxygenBar = container.Q<VisualElement>("oxygen-bar");
        oxygenLabel = container.Q<UnityEngine.UIElements.Label>("LBL_Oxygen");
        // Starts with the depleted class off, whatever the layout declares.
        oxygenPanel.EnableInClassList(OXYGEN_DEPLETED, false); //default state

        data.Hp.SubscribeToAction(UpdateHealthVisual);

        data.AtmosphericOxygen.SubscribeToAction(UpdateAtmosphericOxygen);
        data.JetpackTank.SubscribeToAction(UpdateOxygenTank);

        data.IsSelfMuted.SubscribeToAction(SetSelfMute);
        data.Temperature.SubscribeToAction(UpdateTemperature);
        data.HasJetpack.SubscribeToAction(ToggleOxygenTank);
    }

    /// <summary>
    /// A negative tank value means no tank. In that case the label is reset to the oxygen name and
    /// "low" is removed. The bar follows atmospheric oxygen only while HasJetpack is false: for
    /// example, 0.3 sets a height of 30%. Otherwise UpdateOxygenTank drives the bar.
    /// </summary>
    public void UpdateAtmosphericOxygen(float ox)
    {
        if (data.JetpackTank.Value < 0.0f) //there is no tank
        {
            oxygenResource.valueLabel.text = UIColorSettings.GetResourceName(EResourceName.Oxygen);
            oxygenResource.RemoveFromClassList("low");
        }

        if (!data.HasJetpack.Value) oxygenBar.style.height = Length.Percent(ox * 100);
    }

    /// <summary>
    /// Sets the bar from the fuel fraction whether or not HasJetpack is set.
    /// </summary>
    public void UpdateOxygenTank(float ox)
    {
        oxygenBar.style.height = Length.Percent(ox * 100);
    }
    #endregion

    #region Actions
    public void SetSelfMute(bool state)
    {
        this.root.EnableInClassList("player-hud__mute-self", state);
    }

    /// <summary>
    /// Shows the leader style while the action button has the "out" class.
    /// </summary>
    public void SyncLeaderWithDropdown() => ToggleLeader(actionButton.ClassListContains("out"));
    #endregion
}
