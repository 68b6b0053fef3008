/*
 * Tests for player damage screen effects, tutorial hints, audio settings, subtitles and several
 * gameplay systems, each built in code from fresh GameObjects and ScriptableObjects after
 * Engine.Reset, then driven by frames or direct calls. Frame counts stand in for time: a test
 * advances the engine with RunFrames and then checks values that depend on elapsed seconds.
 * Several systems are reached through statics (PlayerDamageEffectTable.Current,
 * LocalPlayer.Instance, SettingsManager.Instance, UISprites.Instance, VoiceEvents), so each test
 * that sets one puts it back or unsubscribes in a finally block or at its end, to keep later tests
 * in the shared "Engine" collection from seeing it.
 */
using static Routines;
using System;
using System.Collections;
using System.Collections.Generic;
using BufferedEvents.Impacts;
using Gameplay;
using Gameplay.Damage;
using Gameplay.Enhancements.AuxiliaryPowerManagement;
using Gameplay.Loot;
using Gameplay.Utilities;
using Presentation.PlayerDamageEffects;
using ResourceAssets;
using SYSALIN.Game.Player;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Conditions;
using SYSALIN.Ship.Object;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The player's damage screen effects (job 28), tutorial hints (job 24), the audio
/// settings' apply and save (job 10), voiced subtitles (job 26), and of the gameplay jobs the loot
/// tables that drops are drawn from (17 and 18) and auxiliary power routing (15).
/// </summary>
[Collection("Engine")]
public class EffectsHintsAudioLootTests
{
    /// <summary>
    /// The player's camera volume as the scene holds it: a profile with every override the
    /// effects drive, and the effects controller on the same object.
    /// </summary>
    static PlayerEffectsController MakeEffectsController()
    {
        // The object stays inactive while the Volume and its overrides are added, so the
        // PlayerEffectsController, added last, finds a profile that already holds every override
        // when the object is switched on.
        var go = new GameObject("PlayerCameraVolume");
        go.SetActive(false);
        var volume = go.AddComponent<Volume>();
        // Each Add gives the profile one override; the controller's fields such as _grayScale,
        // _filmGrainAdjustments and _blur are what the tests read back, so an override left out
        // here leaves nothing for that effect to drive.
        volume.profile.Add<ColorAdjustments>();
        volume.profile.Add<DepthOfField>();
        volume.profile.Add<Bloom>();
        volume.profile.Add<FilmGrain>();
        volume.profile.Add<Kino.PostProcessing.Glitch>();
        var effects = go.AddComponent<PlayerEffectsController>();
        go.SetActive(true);
        return effects;
    }

    [Fact]
    public void DamageOfAListedTypeGraysTheViewWithGrainThenFadesBack()
    {
        Engine.Reset();
        var fire = ScriptableObject.CreateInstance<DamageType>();
        var cold = ScriptableObject.CreateInstance<DamageType>();
        var burn = ScriptableObject.CreateInstance<PlayerPostEffectsType>();
        var table = ScriptableObject.CreateInstance<PlayerDamageEffectTable>();
        // One entry ties the burn post-effect type to two profiles at full intensity; the tests
        // expect Intensity 1 to reach the view as saturation below -90 and grain above 0.9.
        table.Entries.Add(new PlayerDamageEffectTable.Entry
        {
            Type = burn,
            Effects = { new PostEffectProfileGrayScale { Intensity = 1f }, new PostEffectProfileFilmGrain { Intensity = 1f } },
        });
        // The table is a static; the finally block clears it so no other test inherits the burn
        // entry.
        PlayerDamageEffectTable.Current = table;
        try
        {
            var effects = MakeEffectsController();
            // Only fire is mapped to burn, so the cold hit below has no post-effect type to look
            // up.
            effects.DamageTypesEffectsTable = new Dictionary<DamageType, PlayerPostEffectsType> { { fire, burn } };

            // A type the table does not list starts nothing.
            effects.OnDamageTaken(cold, ImpactSize.Small);
            Engine.RunFrames(1);
            Assert.Equal(0f, effects._grayScale.saturation.value);

            effects.OnDamageTaken(fire, ImpactSize.Large);
            Engine.RunFrames(1);
            // Full grayscale drives saturation towards -100; the next test shows the scale:
            // Intensity 0.5 gives -50.
            Assert.True(effects._grayScale.saturation.value < -90f);
            Assert.True(effects._filmGrainAdjustments.intensity.value > 0.9f);

            // Untimed effects fade over one second and are then dropped.
            Engine.RunFrames(90);
            Assert.Equal(0f, effects._grayScale.saturation.value);
            Assert.Equal(0f, effects._filmGrainAdjustments.intensity.value);
            Assert.Empty(effects._grayScaleController._activeProfiles);
        }
        finally
        {
            PlayerDamageEffectTable.Current = null;
        }
    }

    /// <summary>A post effect that no controller handles.</summary>
    [Serializable]
    public class UnhandledProfile : PostEffectProfileProperty
    {
    }

    // A timed profile holds full strength for its time before it fades; the multiplier only takes
    // 0 to 1; a missing or unhandled profile is refused.
    [Fact]
    public void ATimedEffectHoldsItsStrengthUntilItsTimeIsUpAndBadProfilesAreRefused()
    {
        Engine.Reset();
        var effects = MakeEffectsController();

        // ActivateProfile returns the live active-profile object, so setting IsTimed and
        // TimeRemaining on it afterwards changes how the controller treats it on later frames.
        var active = effects.ActivateProfile(new PostEffectProfileGrayScale { Intensity = 0.5f });
        active.IsTimed = true;
        active.TimeRemaining = 0.5f;
        // At the rate the enhancement timer tests rely on, 60 frames a second, twenty frames is a
        // third of a second, still inside the half second of hold, so saturation is exactly 0.5 ×
        // -100 = -50.
        Engine.RunFrames(20);
        Assert.Equal(-50f, effects._grayScale.saturation.value, 3);
        // Fifty frames in all is past the half second, so the fade has begun but not finished:
        // saturation lies between -50 and 0.
        Engine.RunFrames(30);
        Assert.True(effects._grayScale.saturation.value > -50f);
        Assert.True(effects._grayScale.saturation.value < 0f);

        // The multiplier setter accepts only values from 0 to 1; 1.5 is rejected with
        // ArgumentOutOfRangeException.
        Assert.Throws<ArgumentOutOfRangeException>(() => active.IntensityMultiplier = 1.5f);
        Assert.Throws<NullReferenceException>(() => effects.ActivateProfile(null));
        // A profile type with no controller behind it is refused with NotSupportedException rather
        // than ignored.
        Assert.Throws<NotSupportedException>(() => effects.ActivateProfile(new UnhandledProfile()));
    }

    // A profile switched off gives way to the newer one: the blur follows the profile still on.
    [Fact]
    public void AProfileSwitchedOffGivesWayToTheNewerOne()
    {
        Engine.Reset();
        var effects = MakeEffectsController();

        // Two blur profiles at the same intensity run side by side; both are timed for ten seconds
        // so neither fades during the two frames this test runs.
        var older = effects.ActivateProfile(new PostEffectProfileBlur { Intensity = 1f });
        older.IsTimed = true;
        older.TimeRemaining = 10f;
        var newer = effects.ActivateProfile(new PostEffectProfileBlur { Intensity = 1f });
        newer.IsTimed = true;
        newer.TimeRemaining = 10f;
        newer.IntensityMultiplier = 0.25f;
        Engine.RunFrames(1);
        // With both on, the blur starts at 16; the newer profile's 0.25 multiplier does not show
        // yet.
        Assert.Equal(16f, effects._blur.gaussianStart.value, 3);

        older.IsActive = false;
        Engine.RunFrames(1);
        // With the older profile off, only the newer one is left and the value is 16 × 0.25 = 4.
        Assert.Equal(4f, effects._blur.gaussianStart.value, 3);
    }

    /// <summary>
    /// A hint shown when the local player takes a damage type, as the tutorial sets them up: its
    /// condition tells the hints controller of each change.
    /// </summary>
    static Hint MakeDamageHint(HintsController controller, DamageType damageType, long id)
    {
        // The condition needs a ClassifierData owner; DamageType decides which hits fire it, which
        // is the field the hint tests vary.
        var condition = new LocalPlayerDamageTaken
        {
            DamageType = damageType,
            classifierOwner = ScriptableObject.CreateInstance<ClassifierData>(),
        };
        var hint = ScriptableObject.CreateInstance<Hint>();
        // Each hint is given its own id (101, 202), which is what the seen-in-lifetime record is
        // checked against.
        hint.assetGuid = new GUIDUnion(id);
        hint.TriggerCondition = condition;
        // ShowDuration is what the shown hint's RemainingTime starts from, asserted as 5 below.
        hint.ShowDuration = 5f;
        hint.MaxNumberShowsPerPlaysession = 3;
        return hint;
    }

    static HintsController MakeHintsScene(InputAction dismiss)
    {
        var player = new GameObject("LocalPlayer");
        player.SetActive(false);
        // LocalPlayer.Instance is a static the controller consults for the player's life state;
        // each hints test sets it back to null at its end.
        LocalPlayer.Instance = player.AddComponent<LocalPlayer>();
        var go = new GameObject("Hints");
        go.SetActive(false);
        var controller = go.AddComponent<HintsController>();
        // The dismiss input is wrapped in an InputActionReference, so pressing the raw action in a
        // test is what the controller hears.
        controller.DismissHintActionRef = InputActionReference.Create(dismiss);
        // The list starts empty and is filled after the controller is live, so hints added later
        // are still seen.
        controller.Hints = new List<Hint>();
        go.SetActive(true);
        return controller;
    }

    [Fact]
    public void TakingFireShowsTheFireHintAndTheDismissInputHidesIt()
    {
        Engine.Reset();
        var dismiss = new InputAction("DismissHint", InputActionType.Button, "<Keyboard>/h");
        // The action has to be enabled before Press reaches the controller.
        dismiss.Enable();
        var fire = ScriptableObject.CreateInstance<DamageType>();
        var controller = MakeHintsScene(dismiss);
        var fireHint = MakeDamageHint(controller, fire, 101);
        controller.Hints.Add(fireHint);
        // A new hint comes only once the cooldown after the last one has passed.
        Engine.RunFrames(40);

        ((LocalPlayerDamageTaken)fireHint.TriggerCondition).DamageTaken(ScriptableObject.CreateInstance<DamageType>());
        // A damage type other than the hint's own leaves nothing shown.
        Assert.Null(controller.shownHint.Hint);

        ((LocalPlayerDamageTaken)fireHint.TriggerCondition).DamageTaken(fire);
        Assert.Same(fireHint, controller.shownHint.Hint);
        // The hint starts with its full ShowDuration of 5 seconds remaining, because no frame has
        // run since it appeared.
        Assert.Equal(5f, controller.shownHint.RemainingTime);

        dismiss.Press();
        Assert.Null(controller.shownHint.Hint);
        // The controller subscribed itself to the settings manager, which outlives this test, so
        // the handler is removed by hand along with the local player.
        SettingsManager.Instance.OnSettingsChanged -= controller.OnSettingsChanged;
        LocalPlayer.Instance = null;
    }

    // The hint is held back while hints are off in the settings, once a show-once hint has been
    // seen, and while the local player is dead.
    [Fact]
    public void AHintIsHeldBackWhenHintsAreOffAlreadySeenOrThePlayerIsDead()
    {
        Engine.Reset();
        var fire = ScriptableObject.CreateInstance<DamageType>();
        var controller = MakeHintsScene(new InputAction("DismissHint"));
        var fireHint = MakeDamageHint(controller, fire, 202);
        fireHint.ShowOnceInLifetime = true;
        controller.Hints.Add(fireHint);
        var condition = (LocalPlayerDamageTaken)fireHint.TriggerCondition;
        // Forty frames get past the cooldown after the last hint, as in the test above, so any
        // hint held back below is held back by the rule under test.
        Engine.RunFrames(40);
        var hints = SettingsManager.Instance.GetSetting(SettingsId.Gameplay_ToggleHints);
        try
        {
            // The toggle is read by its value id; "Off" holds back every hint, and the finally
            // block restores "On" whatever the outcome.
            hints.CurrentValueID = "Off";
            condition.DamageTaken(fire);
            Assert.Null(controller.shownHint.Hint);
            hints.CurrentValueID = "On";

            // Recording the hint as shown marks it seen in the lifetime progression, so a
            // show-once hint is refused from then on.
            controller.UpdateHintShownStatus(fireHint);
            Assert.True(controller.HintAlreadySeenInLifetime(fireHint));
            condition.DamageTaken(fire);
            Assert.Null(controller.shownHint.Hint);
            // Clearing HintsSeen lifts the show-once rule, so the next refusal can only come from
            // the dead player.
            MetaStateManager.Instance.CurrentProgression.HintsSeen.Clear();

            LocalPlayer.Instance.State = LifeState.Dead;
            condition.DamageTaken(fire);
            Assert.Null(controller.shownHint.Hint);
            LocalPlayer.Instance.State = LifeState.Alive;
            // Back to Alive, with hints on and the seen record cleared, the same damage now shows
            // the hint, so each earlier refusal came from its own rule.
            condition.DamageTaken(fire);
            Assert.Same(fireHint, controller.shownHint.Hint);
        }
        finally
        {
            hints.CurrentValueID = "On";
            MetaStateManager.Instance.CurrentProgression.HintsSeen.Clear();
            SettingsManager.Instance.OnSettingsChanged -= controller.OnSettingsChanged;
            LocalPlayer.Instance = null;
        }
    }

    static float VcaVolume(string path)
    {
        // Reads the live volume of an FMOD VCA by its bus path, as the audio settings last set it.
        FMODUnity.RuntimeManager.GetVCA(path).getVolume(out float volume);
        return volume;
    }

    [Fact]
    public void AudioSettingsSetTheMixerVolumesAndSaveAndLoadThroughTheSettingsFile()
    {
        Engine.Reset();
        // The settings manager's Initialize routine is run to its end first, so CurrentSettings
        // exists before the volume group is added to it.
        RunToEnd(SettingsManager.Instance.Initialize());
        var audio = new VolumeSettings();
        SettingsManager.CurrentSettings.Groups.Add(audio);
        try
        {
            audio.MusicVolumeSetting.Power = 0.4f;
            audio.AmbianceVolumeSetting.Power = 0.8f;
            // Initialize pushes each slider's Power to its VCA: music 0.4 goes through as 0.4.
            audio.Initialize();
            Assert.Equal(0.4f, VcaVolume(VolumeSettings.FmodVcaMusicPath), 4);
            // Ambience plays at three quarters of its slider.
            Assert.Equal(0.6f, VcaVolume(VolumeSettings.FmodVcaAmbiencePath), 4);

            // Saving takes effect over frames, so two frames are run before the saved JSON is read
            // back from PlatformServices under the settings file name.
            SettingsManager.Save();
            Engine.RunFrames(2);
            var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<SettingsModel>(PlatformServices.SavedFiles[SettingsManager.FILENAME]);
            Assert.Equal(0.4f, saved.MusicVolume, 4);

            var restored = new VolumeSettings();
            // Load reads the saved model back into fresh settings, and both sliders come back with
            // the values set above.
            restored.Load(saved);
            Assert.Equal(0.4f, restored.MusicVolumeSetting.Power, 4);
            Assert.Equal(0.8f, restored.AmbianceVolumeSetting.Power, 4);
        }
        finally
        {
            // The group is removed in finally so the shared settings do not carry it into other
            // tests.
            SettingsManager.CurrentSettings.Groups.Remove(audio);
        }
    }

    static LootTableEntry Entry(CraftableItemRef item, int amount, LootRarities rarity, params ScenarioCriteria[] limiters) =>
        new LootTableEntry { ItemRef = item, Amount = amount, LootRarity = rarity, LootSpawnLimiters = limiters };

    // Stacked entries become single drops; a rarity without entries drops nothing; an entry whose
    // limiter does not hold (a difficulty outside a room) is never drawn.
    [Fact]
    public void LootTablesSplitStacksAndNeverDrawAnEntryHeldBackByItsLimiter()
    {
        Engine.Reset();
        var medkit = new CraftableItemRef();
        var relic = new CraftableItemRef();
        var table = ScriptableObject.CreateInstance<LootTable>();
        table.MaxDropsPerSectorPerRarity = new Dictionary<LootRarities, MaxDropConfig>
        {
            { LootRarities.Common, new MaxDropConfig { MaxDropAmountBase = 0 } },
        };
        table.Loot = new List<LootTableEntry> { Entry(medkit, 3, LootRarities.Common) };

        // Shuffling with seed 7 also splits the stack: one entry of 3 medkits becomes three
        // entries of amount 1.
        table.ShuffleTable(7);
        Assert.Equal(3, table.Loot.Count);
        Assert.All(table.Loot, e => Assert.Equal(1, e.Amount));
        // The draw returns the item and, through the out parameter, the entry it came from, here
        // the first of the three.
        Assert.Same(medkit, table.AttemptRetrieveLoot(LootRarities.Common, out var drawn));
        Assert.Same(table.Loot[0], drawn);
        // No entry is of Rare rarity, so the draw returns null and sets the entry to null as well.
        Assert.Null(table.AttemptRetrieveLoot(LootRarities.Rare, out drawn));
        Assert.Null(drawn);

        var hardOnly = new DifficultyModifierCriteria { DifficultyModifier = DifficultyModifier.Hard };
        table.Loot = new List<LootTableEntry> { Entry(relic, 1, LootRarities.Common, hardOnly) };
        // The only entry needs Hard difficulty, which does not hold outside a room, so even a
        // Common draw comes back empty.
        Assert.Null(table.AttemptRetrieveLoot(LootRarities.Common, out drawn));
        Assert.Null(drawn);
    }

    [Fact]
    public void AVoiceLineShowsItsSubtitleWithTheSpeakersPortraitUntilInterruptedOrTheUiCloses()
    {
        Engine.Reset();
        var go = new GameObject("SubtitlesHUD");
        var doc = go.AddComponent<UIDocument>();
        // The UXML supplies the subtitle-root, subtitle-label and subtitle-portrait elements the
        // controller writes to and the test reads back.
        doc.visualTreeAsset = VisualTreeAsset.Load("src/SubtitlesUIController.uxml");
        var root = doc.rootVisualElement.Q(className: "subtitle-root");
        var label = root.Q<Label>(className: "subtitle-label");
        var portrait = root.Q(className: "subtitle-portrait");
        var subtitles = go.AddComponent<SubtitlesUIController>();
        subtitles.ui = doc;
        var captain = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
        // Speaker 3 gets a portrait sprite; speaker 9 gets none, which drives the second case
        // below.
        UISprites.Instance.Register(UILocalisationKeys.CrewSprite(3), captain);
        try
        {
            subtitles.Setup();
            Engine.RunFrames(1);

            VoiceEvents.VoiceStarted("VO_Captain_Welcome", 3);
            Assert.Equal("VO_Captain_Welcome", label.text);
            // A speaker with a portrait adds the validPortrait class and sets the portrait's
            // background to the sprite's texture.
            Assert.True(root.ClassListContains("validPortrait"));
            Assert.Same(captain.texture, portrait.style.backgroundImage.value.texture);

            // A speaker without a portrait clears the last one.
            VoiceEvents.VoiceStarted("VO_Unknown_Line", 9);
            Assert.Equal("VO_Unknown_Line", label.text);
            Assert.False(root.ClassListContains("validPortrait"));

            VoiceEvents.VoiceInterrupted();
            Assert.Equal("", label.text);

            VoiceEvents.VoiceStarted("VO_Captain_Welcome", 3);
            // The ship UI cursor event with false clears a running subtitle, as closing the UI
            // does.
            Opsive.Shared.Events.EventHandler.ExecuteEvent(SYSALIN.UI.EventConstants.SHIP_UI_ENABLE_CURSOR, false);
            Assert.Equal("", label.text);
        }
        finally
        {
            // The handlers are unsubscribed from the static VoiceEvents and the sprite
            // registration is cleared, so later tests see neither.
            VoiceEvents.OnVoiceStarted -= subtitles.OnSpeakerEvent;
            VoiceEvents.OnVoiceInterrupted -= subtitles.OnSpeakerInterrupted;
            subtitles.OnDestroy();
            UISprites.Instance.Register(UILocalisationKeys.CrewSprite(3), null);
        }
    }

    static StatMod Mod(StatType stat, float amount) =>
        new StatMod { Mod = new FloatModifier { Amount = amount }, Type = (int)stat };

    [Fact]
    public void TheAuxiliarySwitchBoostsOneShipStatAtATime()
    {
        Engine.Reset();
        var ship = new GameObject("Ship").AddComponent<Gameplay.SpacePlatforms.SpacePlatform>();
        var hull = new ModifiableFloat(100f);
        var shield = new ModifiableFloat(50f);
        // Stats are registered by ref, so the modifiers the auxiliary controller adds show up in
        // hull.Value and shield.Value.
        ship.Stats.RegisterStat((int)StatType.HullPoints, ref hull);
        ship.Stats.RegisterStat((int)StatType.ShieldPoints, ref shield);
        var panel = new GameObject("AuxiliaryPanel");
        // The panel is inactive while its controller is set up, so it starts with the switch and
        // all three modifier lists in place.
        panel.SetActive(false);
        panel.transform.SetParent(ship.transform);
        var aux = panel.AddComponent<AuxiliaryPowerController>();
        aux.AuxiliarySwitch = (byte)AuxiliaryPowerController.AuxiliaryStates.DamageBoost;
        aux.DamageModifiers = new List<StatMod> { Mod(StatType.HullPoints, 20f) };
        aux.ShieldModifiers = new List<StatMod> { Mod(StatType.ShieldPoints, 30f) };
        aux.ThrusterBoosterModifiers = new List<StatMod>();
        panel.SetActive(true);
        Engine.RunFrames(1);
        // Damage boost adds its flat 20 to hull: 100 + 20 = 120, with shield untouched at 50.
        Assert.Equal(120f, hull.Value);
        Assert.Equal(50f, shield.Value);

        // Switching to shield boost takes the hull modifier off and adds the shield one: shield 50
        // + 30 = 80, hull back to 100.
        aux.AuxiliarySwitch.Set((byte)AuxiliaryPowerController.AuxiliaryStates.ShieldBoost);
        Assert.Equal(AuxiliaryPowerController.AuxiliaryStates.ShieldBoost, aux._currentState);
        Assert.Equal(80f, shield.Value);
        Assert.Equal(100f, hull.Value);
    }

    [Fact]
    public void TheSkipAheadEffectFiresOnlyForItsOwnMission()
    {
        Engine.Reset();
        var surviveWave = ScriptableObject.CreateInstance<MissionData>();
        surviveWave.name = "MISSION-SURVIVE-WAVE";
        // Any container of ScriptableObjects lists the asset under its name for the reference.
        ScriptableObject.CreateInstance<UI.PersonalLoadout.VanityCategoryContainer>().TryRegisterAsset(surviveWave);
        var fx = new GameObject("SkipAhead").AddComponent<SurvivorSkipAheadFXEvent>();
        fx.SurviveWaveMission = new ScriptableObjectRef { GUID = GUIDUnion.Parse("MISSION-SURVIVE-WAVE") };
        fx.Animator = fx.gameObject.AddComponent<Animator>();

        // A mission built from any other MissionData leaves the SkipAhead animator flag false.
        fx.DoSkipAheadFX(new SYSALIN.Game.Missions.Mission(ScriptableObject.CreateInstance<MissionData>()));
        Assert.False(fx.Animator.GetBool(SurvivorSkipAheadFXEvent.SkipAhead));

        fx.DoSkipAheadFX(new SYSALIN.Game.Missions.Mission(surviveWave));
        Assert.True(fx.Animator.GetBool(SurvivorSkipAheadFXEvent.SkipAhead));
    }
}
