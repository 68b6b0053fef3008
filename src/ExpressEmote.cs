/*
 * Plays emotes for the local player as an Opsive ability, and in the same file defines a base
 * class for class abilities that last a set time. In ExpressEmote, PlayEmote sets activeEmote or
 * queues a face-only emote in toBePlayed, starts the voice clips and raises OnPlayEmote. The
 * button-started ability then runs only while an emote is set and its timer is not positive. It
 * drives the face and body emoters and, on clients, reports the emote to the server. Update counts
 * the duration down and at zero plays the queued emote, or clears activeEmote once the voice has
 * stopped. FiniteDurationClassAbility counts CurrentActiveDuration down from ResolvedTimeDuration,
 * stops itself at zero, keeps counting while inactive, and holds the class manager's reset times
 * while it runs.
 */
using SYSALIN.Client.Ship;
using SYSALIN.Object;
using SYSALIN.Game.Player;
using System;
using UnityEngine;
using Opsive.Shared.Game;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Utility;
using Gameplay.Utilities;

[DefaultStartType(AbilityStartType.ButtonDown), DefaultInputName("ExpressEmote")]
public partial class ExpressEmote : Ability
{
    [SerializeField]
    public LocalPlayer localPlayer;
    [SerializeField]
    public EmoteVoicePlayer voicePlayer;
    public Emote activeEmote;
    public Emote toBePlayed;
    public int variationIndex;
    public float currentEmoteDuration = 0f;
    public float lastAbilityUseTime = float.MinValue;
    public bool savedProjection;
    public bool savedColor;
    public Tuple<Emote, int> lastPlayedEmote = null;
    public Action<Emote, int> OnPlayEmote = null;

    public override bool IsConcurrent => false;

    public override bool CanStartAbility()
    {
        // While a ShipStatus instance exists, no emote can start; Unity's object truth test also
        // treats a destroyed instance as absent.
        if (ShipStatus.Instance) {
            return false;
        }
        // A positive timer blocks a restart, so pressing the button again mid-emote does nothing
        // until Update has brought currentEmoteDuration to zero or below.
        if (activeEmote != null && currentEmoteDuration > 0)
        {
            return false;
        }
        if (activeEmote == null)
        {
            return false;
        }
        return true;
    }
    public override void AbilityStarted()
    {
        base.AbilityStarted();

        // Movement drain is charged for a fifth of the emote's length: a 5 second emote passes 1.0
        // to UpdateMovementDrain.
        const float moveProportion = 0.2f;
        currentEmoteDuration = activeEmote.Duration;
        if (localPlayer.isMovementAffectedByAP)
        {
            localPlayer.CheckForEmoteReset(Time.timeSinceLevelLoad);
        }
        localPlayer.UpdateMovementDrain(currentEmoteDuration * moveProportion);
        // Body emotes skip the face emoter and FaceOnly emotes skip the body emoter; any other
        // type drives both. Each emoter stays busy until BringBackProjections clears it.
        if (activeEmote.type != EmoteType.Body)
        {
            localPlayer.faceEmoter.IsBusy = true;
            localPlayer.faceEmoter.PlayEmote(activeEmote, variationIndex, true);
        }
        if (activeEmote.type != EmoteType.FaceOnly)
        {
            localPlayer.bodyEmoter.IsBusy = true;
            localPlayer.bodyEmoter.PlayEmote(activeEmote, variationIndex, true);

        }
        // Reports the emote under the key ExpressEmote; SetItem does nothing unless this is a
        // networked client.
        SetItem("ExpressEmote", new GUIDUnion(activeEmote));

        lastAbilityUseTime = Time.time;
    }

    public void SetItem(string key, GUIDUnion obj)
    {
        // Sends only as a client. An empty key is dropped, and so is a key for which
        // SeasonTokenSync.ObjectExists already reports an object, so it is not sent twice.
        if (MultiplayerGame.Exists && MultiplayerGame.INSTANCE.NetworkRole == NetworkRole.CLIENT)
        {
            if (!string.IsNullOrEmpty(key) && !SeasonTokenSync.ObjectExists(name: key))
            {
                SeasonTokenSync change = new SeasonTokenSync().GeneratePayload(key) as SeasonTokenSync;
                change.DispatchOperationToServer(uuid: SYSALIN.Session.Data.AccountConfig.INSTANCE.UUID, obj: obj);
            }
        }
    }

    public override void AbilityStopped(bool force)
    {
        if (localPlayer.isMovementAffectedByAP)
        {
            localPlayer.CheckForEmoteReset(Time.timeSinceLevelLoad);
        }

        BringBackProjections();
        base.AbilityStopped(force);
    }

    public void BringBackProjections()
    {
        // While the jetpack ability is active the emoters stay busy; they are released only once
        // flight is not active.
        if (!localPlayer.CharacterLocomotion.IsAbilityTypeActive(typeof(FlyJetpack)))
        {
            localPlayer.faceEmoter.IsBusy = false;
            localPlayer.bodyEmoter.IsBusy = false;
        }
    }

    // Update is called once per frame
    public override void Update()
    {
        if (activeEmote != null)
        {
            // The timer can go below zero while activeEmote waits for the voice to finish.
            // CanStartAbility treats zero or below as finished.
            currentEmoteDuration -= Time.deltaTime;

            if (currentEmoteDuration <= 0)
            {
                // A queued face-only emote takes over at once. Without one, activeEmote is cleared
                // only after the voice source has stopped, so the emote state outlasts its timer
                // by the rest of the voice clip.
                if (toBePlayed != null)
                {
                    ApplyEmoteState(null);
                    PlayEmote(toBePlayed);
                } 
                else if (!voicePlayer.voiceSource.isPlaying)
                {
                    variationIndex = 0;
                    ApplyEmoteState(null);
                    if (voicePlayer.IsPlaying())
                    {
                        voicePlayer.Stop();
                    }
                }
            }
        }
    }

    public void PlayEmote(Emote emote)
    {
        PlayEmote(emote, 0);
    }

    public void PlayEmote(Emote emote, int variation)
    {
        // An emote whose name fails HasValue is ignored entirely: nothing is queued, applied or
        // voiced.
        if (!emote.name.HasValue())
        {
            return;
        }
        toBePlayed = null;
        // A face-only emote is queued rather than applied when a non-face emote is active, or when
        // a different face-only emote is active. For example, a face emote requested during a body
        // emote goes to toBePlayed, and Update plays it when the body emote's timer runs out.
        if (
            emote.type == EmoteType.FaceOnly && (
                activeEmote != null && activeEmote.type != EmoteType.FaceOnly
                || activeEmote != null && activeEmote.type == EmoteType.FaceOnly && emote != activeEmote)
        ) {
            toBePlayed = emote;
            return;
        } else if (
            activeEmote == null
            || emote.type != EmoteType.FaceOnly && activeEmote.type != EmoteType.FaceOnly
            || emote.type == EmoteType.FaceOnly && activeEmote.type == EmoteType.FaceOnly
            || emote == activeEmote && emote.IsLooping
        ) {
            // Reached when nothing is active, when both emotes are non-face, when both are
            // face-only (necessarily the same one, since a different face-only emote was queued
            // above), or when the same looping emote is requested again. A non-face emote
            // requested over an active face-only emote matches none of these cases and leaves
            // activeEmote unchanged.
            ApplyEmoteState(emote);
            variationIndex = variation;
        }
        // Runs whenever an emote is active after the checks, including when the request did not
        // replace it. The voice clips come from activeEmote, while lastPlayedEmote and OnPlayEmote
        // receive the requested emote and variation.
        if (activeEmote != null)
        {
            if (voicePlayer.voiceSource.isPlaying) voicePlayer.Stop();

            // Emotes with no custom voice clips fall back to DEFAULT_VOICE passed through Shuffle.
            voicePlayer.clips = activeEmote.customVoice.Length > 0
                ? activeEmote.customVoice
                : EmoteVoicePlayer.DEFAULT_VOICE.Shuffle();

            lastPlayedEmote = new (emote, variation);
            voicePlayer.PlayNext();

            OnPlayEmote?.Invoke(emote, variation);
        }
    }

    public void ApplyEmoteState(Emote emote)
    {
        activeEmote = emote;
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        // Clearing the delegate drops every subscriber, so listeners are not kept referenced by a
        // destroyed ability.
        OnPlayEmote = null;
    }
}
/// <summary>
/// Base for class abilities that end on their own after a duration, with any unspent time acting as
/// a wait before the next start.
/// </summary>
public abstract class FiniteDurationClassAbility : ClassAbility
{
    public ModifiableFloat FiniteTimeDuration;
    public float AboutToEndThreshold = 1;

    [NonSerialized, HideInInspector]
    public float CurrentActiveDuration;

    public bool notified = false;
    // The notification of the event is up to the Extensions to handle the visual and notification part
    public Action<ClassAbility> ClassAbilityUsedAboutToEnd;

    /// <summary>
    /// Subclasses can override this to scale or replace the modifiable value; AbilityStarted copies
    /// the result into CurrentActiveDuration.
    /// </summary>
    public virtual float ResolvedTimeDuration => FiniteTimeDuration.Value;

    /// <summary>
    /// Puts on the effect that the ability gives while it is selected; each ability adds its own.
    /// </summary>
    public virtual void ApplyClassAbilityEffect()
    {
    }

    /// <summary>
    /// Takes off what ApplyClassAbilityEffect put on.
    /// </summary>
    public virtual void UnapplyClassAbilityEffect()
    {
    }

    public override void Awake()
    {
        base.Awake();
        CurrentActiveDuration = 0;
        notified = false;
    }

    public sealed override bool CanStartAbility()
    {
        // A start is refused when the base check fails, or while this ability's own timer is above
        // zero. That includes time left over from an early stop, which InactiveUpdate then counts
        // down. A start is also refused while another toggled finite-duration ability is still
        // ongoing. The method is sealed, so subclasses add work through
        // OnCanStartAbilityAdditionalChecks, which runs only after these refusals pass.
        if (!base.CanStartAbility() || CurrentActiveDuration > 0 || CharacterLocomotion.ToggledAbilityActive(out var toggled) && toggled is FiniteDurationClassAbility finiteDurationClassAbility && finiteDurationClassAbility.IsOngoing()) return false;
        OnCanStartAbilityAdditionalChecks();

        return true;
    }

    public bool IsOngoing()
    {
        return Moved || ShouldMoveSelf() != 0;
    }

    public override void AbilityStarted()
    {
        base.AbilityStarted();
        CurrentActiveDuration = ResolvedTimeDuration;
        notified = false;
        // When ClassAbilityIndex matches ClassManager.UIDStates[1].ClassType, both reset times are
        // pushed to float.MaxValue so neither becomes available while this runs. AbilityStopped
        // then sets them to AbilityCooldown seconds after the stop.
        if (ClassAbilityIndex == ClassManager.UIDStates[1].ClassType)
        {
            ClassManager.NextResetActionAvailableTime = float.MaxValue;
            ClassManager.NextResetTriggerAvailableTime = float.MaxValue;
        }
    }

    // Called when the ability is stopped.
    public override void AbilityStopped(bool force)
    {
        base.AbilityStopped(force);
        if (ClassAbilityIndex == ClassManager.UIDStates[1].ClassType)
        {
            ClassManager.NextResetActionAvailableTime = Time.time + AbilityCooldown; 
            ClassManager.NextResetTriggerAvailableTime = Time.time + AbilityCooldown; 
        }
    }

    public override void Update()
    {
        // Clamping at zero lets the stop fire on the frame the time runs out: 0.01 s left with a
        // 0.016 s frame gives 0, and StopAbility is called.
        CurrentActiveDuration = Mathf.Max(CurrentActiveDuration - Time.deltaTime, 0);
        if (CurrentActiveDuration == 0)
        {
            StopAbility();
        }
    }

    public override void InactiveUpdate()
    {
        base.InactiveUpdate();
        // The leftover time drains only once more than one fixed timestep has passed since
        // objLastActiveTime, so the frame in which the ability was just active is not counted down
        // twice.
        if (Time.timeSinceLevelLoad - objLastActiveTime > Time.fixedDeltaTime)
        {
            CurrentActiveDuration = Mathf.Max(CurrentActiveDuration - Time.deltaTime, 0);
        }
    }
}
