/*
 * Binds one buddy's HUD entry to its CoopBuddyData. The constructor finds the entry's parts by
 * name in the given container and hides its icons and buttons. It then subscribes to the data's
 * name, chat-mute, microphone and platform values with an immediate call, so the entry shows
 * current values at once. The three buttons forward clicks to the data's Try methods, which invoke
 * whatever callback the owner registered.
 */
using System;
using SYSALIN.Game.Player;
using TMPro;
using UnityEngine.UIElements;

/// <summary>
/// View related to a co-op buddy
/// </summary>
public class CoopBuddyView : BasePlayerHUD, IDisposable
{
    public Label nameLabel;
    public StateVE statusState;
    public VisualElement voiceMuteStatus;
    public VisualElement container;
    public VisualElement chatMuteStatus;
    public VisualElement microphoneMutedState;

    public Button kickButton;
    public Button mutebutton;
    public Button unmuteButton;

    public CoopBuddyData data;
    public PlatformIcon platformIcon;


    public CoopBuddyView(VisualElement container, CoopBuddyData data)
    {
        // SetupVE runs before data is assigned. The button lambdas read the field at click time,
        // so they still reach the data.
        SetupVE(container);
        this.data = data;

        data.Name.SubscribeAndCall(UpdateNameLabel);
        data.ChatMuted.SubscribeAndCall(SetMuted);
        data.MicrophoneMuted.SubscribeAndCall(SetMicrophoneMutedState);
        data.PlatformChanged.SubscribeAndCall(SetPlatformIcon);
    }

    public void UpdateNameLabel(string name)
    {
        // Names are shown upper-cased: "ace" becomes "ACE".
        nameLabel.text = name.ToUpper();
    }

    public override void SetupVE(VisualElement container)
    {
        this.container = container;
        nameLabel = container.Q<Label>("player-name");
        statusState = container.Q<StateVE>("player-state");
        voiceMuteStatus = container.Q<VisualElement>("player-voice-muted-icon");
        voiceMuteStatus.HideInContainer();
        chatMuteStatus = container.Q<VisualElement>("player-chat-muted-icon");
        chatMuteStatus.HideInContainer();
        microphoneMutedState = container.Q<VisualElement>("player-microphone-muted-state");
        microphoneMutedState.HideInContainer();
        kickButton = container.Q<Button>("kick-button");
        kickButton.clickable.clicked += () => { data.TryKickPlayer(); };
        kickButton.HideInContainer();
        mutebutton = container.Q<Button>("mute-text-button");
        mutebutton.clickable.clicked += () => { data.TryMutePlayer(); };
        mutebutton.HideInContainer();
        unmuteButton = container.Q<Button>("unmute-text-button");
        unmuteButton.clickable.clicked += () => { data.TryUnmutePlayer(); };
        unmuteButton.HideInContainer();
        platformIcon = container.Q<PlatformIcon>("player-platform");
    }

    public void ToggleKickAction(bool obj)
    {
        // Writes the flag back to the data, which fires its OnChanged, before toggling the button.
        data.CanBeKicked.Value = obj;
        if (obj)
            kickButton.ShowInContainer();
        else
            kickButton.HideInContainer();
    }

    public void ChangeStatus(CoopBuddyData.EPlayerStatus status)
    {
        // The state is picked by the enum member's name, so EPlayerStatus.inHelm switches to the
        // "inHelm" state.
        statusState.SwitchState(status.ToString());
    }

    public void SetMuted(bool state)
    {
    }

    public void SetMicrophoneMutedState(bool state)
    {
    }

    public void SetPlatformIcon(PlatformAbstractionLayer.Platform icon)
    {
        platformIcon.SetIcon(icon);
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}
