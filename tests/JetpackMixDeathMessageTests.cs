/*
 * Each test drives an audio or HUD component from its entry point inside the engine harness and
 * starts with Engine.Reset so earlier tests leave no objects behind. SetField writes private
 * fields by reflection so SnapshotController gets its triggers and emitters while its object is
 * still inactive; the mix tests then read one trigger back the same way to check its value. Tests
 * that need a networked local player join an offline room before adding a PhotonView. The printer
 * tests set zero waits, or a small letter interval, so a fixed number of frames covers a whole
 * print.
 */
using System.Reflection;
using FMODUnity;
using Photon.Pun;
using SYSALIN.Client.Audio;
using UnityEngine;
using Xunit;

/// <summary>
/// SYSALIN core's jobs, each through a gap on its path, from the job's entry.
/// </summary>
[Collection("Engine")]
public class JetpackMixDeathMessageTests
{
    /// <summary>
    /// Finds a non-public instance field on the target's runtime type; if the name matches no
    /// field, GetField returns null and SetValue throws, so a renamed field fails the test at setup
    /// rather than later.
    /// </summary>
    static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    /// <summary>
    /// Job 29: the mix's jetpack parameter follows the local player as it leaves the ship with its
    /// jetpack on and boards again with it off.
    /// </summary>
    [Fact]
    public void J29TheJetpackMixFollowsTheLocalPlayerLeavingAndBoardingTheShip()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var mix = new GameObject("Mix");
        // Kept inactive until every private field is written, so the controller's startup code
        // runs with its triggers and emitters already in place.
        mix.SetActive(false);
        var snapshots = mix.AddComponent<SnapshotController>();
        // Each trigger is a separate component, so the one read back below is exactly the one
        // assigned to jetpackParameterTrigger.
        foreach (var trigger in new[] { "airLossParameterTrigger", "inSpaceParameterTrigger", "controllingTurretTrigger", "jetpackParameterTrigger" })
        {
            SetField(snapshots, trigger, mix.AddComponent<StudioGlobalParameterTrigger>());
        }
        SetField(snapshots, "inGameMenuSnapshotEmitter", mix.AddComponent<StudioEventEmitter>());
        mix.SetActive(true);
        // Reads back the same trigger instance that was written, so its Value shows what the
        // controller set.
        var jetpack = (StudioGlobalParameterTrigger)typeof(SnapshotController).GetField("jetpackParameterTrigger", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(snapshots);
        var platform = new GameObject("CrewShip").AddComponent<SYSALIN.Game.GamePlatform>();
        // Registers this object as the game's platform; it is set back to null at the end of the
        // test.
        GameDatabase.I.platformDefinition.gamePlatform = platform;
        var playerObject = new GameObject("LocalPlayer");
        playerObject.AddComponent<PhotonView>();
        var hud = new GameObject("Hud").AddComponent<SYSALIN.Game.Player.LocalPlayerHudReference>();
        hud.OxygenCanvasParent = hud.gameObject.AddComponent<Canvas>();
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player._hudReference = hud;
        playerObject.AddComponent<SYSALIN.Client.Player.Interactions.EvaHandler>();
        // Parenting the player under the platform puts it aboard the ship at the start.
        playerObject.transform.SetParent(platform.transform);
        Engine.RunFrames(3);

        // Equipping the jetpack and then unparenting from the platform leaves the ship with the
        // jetpack on; two frames let the mix follow.
        player.EquipJetpack();
        playerObject.transform.SetParent(null);
        Engine.RunFrames(2);
        Assert.Equal(1f, jetpack.Value);

        // The reverse order: the jetpack is taken off, then the player is parented to the platform
        // again, so the parameter returns to 0.
        player.UnequipJetpack();
        playerObject.transform.SetParent(platform.transform);
        Engine.RunFrames(2);
        Assert.Equal(0f, jetpack.Value);
        GameDatabase.I.platformDefinition.gamePlatform = null;
    }

    /// <summary>
    /// Job 27: when the local player dies, the boot sequence prints the death message.
    /// </summary>
    [Fact]
    public void J27TheLocalPlayersDeathPrintsTheDeathMessage()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var playerObject = new GameObject("LocalPlayer");
        // Inactive until Locomotion is assigned, so the player's components start with it set.
        playerObject.SetActive(false);
        playerObject.AddComponent<PhotonView>();
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        playerObject.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        playerObject.SetActive(true);
        var hudObject = new GameObject("BootSequence");
        hudObject.SetActive(false);
        var boot = hudObject.AddComponent<SYSALIN.Client.Player.HUD.HUD_BootSequence>();
        boot.imageBackground = hudObject.AddComponent<CanvasGroup>();
        boot.foregroundGraphics = new GameObject("Foreground").AddComponent<CanvasGroup>();
        // Two printers are built; only the first one's text is checked.
        boot.textEffect = new HUD_TextPrinterEffect[2];
        for (int i = 0; i < 2; i++)
        {
            var printer = new GameObject("Printer" + i).AddComponent<HUD_TextPrinterEffect>();
            printer.transform.SetParent(hudObject.transform);
            printer.ObjectToUpdate = printer.gameObject.AddComponent<UnityEngine.UI.Text>();
            boot.textEffect[i] = printer;
        }
        boot.deathDefaultMessage = ScriptableObject.CreateInstance<HUD_TextPrintMessage>();
        boot.deathDefaultMessage.Text = new DefaultableLocalizedString("SIGNAL LOST", null);
        hudObject.SetActive(true);
        Engine.RunFrames(1);

        player.Die(SYSALIN.Game.DeathCause.Asphyxiation);
        // Sixty frames give the boot sequence time to react to the death and print; Contains
        // allows the printer's text to hold more than the message.
        Engine.RunFrames(60);

        Assert.Contains("SIGNAL LOST", boot.textEffect[0]._mainText);
    }

    /// <summary>
    /// A message given while another prints does not leave the printer stuck: the print ends.
    /// </summary>
    [Fact]
    public void J27APrintStartedDuringAnotherStillEnds()
    {
        Engine.Reset();
        var printer = new GameObject("Printer").AddComponent<HUD_TextPrinterEffect>();
        printer.ObjectToUpdate = printer.gameObject.AddComponent<UnityEngine.UI.Text>();
        // Ten characters at 0.05 each make the first print still running when the second Run comes
        // two frames later.
        var settings = new PrintTextSettings { startOfTextWait = 0, letterInterval = 0.05f, endOfTextWait = 0 };
        printer.Run("FIRST\nLINE", null, settings);
        Engine.RunFrames(2);
        printer.Run("SECOND", null, settings);
        // Three hundred frames let the second print finish; the check is only that the printer no
        // longer runs.
        Engine.RunFrames(300);

        Assert.False(printer.IsRunning);
    }

    /// <summary>
    /// The heartbeat hears the local player go down as a death and come back as a revival.
    /// </summary>
    [Fact]
    public void TheHeartbeatTakesIncapacitationAsDeathAndLifeAsRevival()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        playerObject.AddComponent<PhotonView>();
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        playerObject.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        playerObject.SetActive(true);
        var heartbeat = new GameObject("Heartbeat").AddComponent<HeartbeatAudioEffect>();
        // Each listener appends its word and a space, so heard records the order of calls, giving
        // "died revived " with a trailing space.
        heartbeat.OnPlayerDied = new UnityEngine.Events.UnityEvent();
        heartbeat.OnPlayerRevived = new UnityEngine.Events.UnityEvent();
        var heard = "";
        heartbeat.OnPlayerDied.AddListener(() => heard += "died ");
        heartbeat.OnPlayerRevived.AddListener(() => heard += "revived ");

        // The handler is called directly: Incapacitated, not a dead state, must count as a death,
        // and Alive afterwards as a revival.
        heartbeat.OnLifeformStateChanged(player, SYSALIN.Ship.Object.LifeState.Incapacitated, SYSALIN.Game.DeathCause.Asphyxiation);
        heartbeat.OnLifeformStateChanged(player, SYSALIN.Ship.Object.LifeState.Alive, SYSALIN.Game.DeathCause.Asphyxiation);

        Assert.Equal("died revived ", heard);
    }

    /// <summary>
    /// A second message printed with the clear setting shows alone, without the first one.
    /// </summary>
    [Fact]
    public void J27ASecondClearingPrintDropsTheFirstMessage()
    {
        Engine.Reset();
        var printer = new GameObject("Printer").AddComponent<HUD_TextPrinterEffect>();
        printer.ObjectToUpdate = printer.gameObject.AddComponent<UnityEngine.UI.Text>();
        // With every wait at zero, thirty frames finish the print; the check below makes sure the
        // first message has ended before the second starts.
        var settings = new PrintTextSettings { startOfTextWait = 0, letterInterval = 0, endOfTextWait = 0 };
        printer.Run("FIRST", null, settings);
        Engine.RunFrames(30);
        Assert.False(printer.IsRunning);

        printer.Run("SECOND", null, settings);
        Engine.RunFrames(30);

        // The expected text keeps the leading newline the printer writes but has no trace of
        // FIRST.
        Assert.Equal("\nSECOND", printer._mainText);
    }

    /// <summary>
    /// Job 29: respawning in one's clone tube clears the air-loss mix and stops the dying snapshot.
    /// </summary>
    [Fact]
    public void J29RespawningInTheCloneTubeResetsTheMix()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var mix = new GameObject("Mix");
        mix.SetActive(false);
        var snapshots = mix.AddComponent<SnapshotController>();
        // Only three triggers here; the dying emitter is kept in a variable so it can be played
        // and checked.
        foreach (var trigger in new[] { "airLossParameterTrigger", "inSpaceParameterTrigger", "controllingTurretTrigger" })
        {
            SetField(snapshots, trigger, mix.AddComponent<StudioGlobalParameterTrigger>());
        }
        var dying = mix.AddComponent<StudioEventEmitter>();
        SetField(snapshots, "dyingSnapshotEmitter", dying);
        SetField(snapshots, "inGameMenuSnapshotEmitter", mix.AddComponent<StudioEventEmitter>());
        mix.SetActive(true);
        var airLoss = (StudioGlobalParameterTrigger)typeof(SnapshotController).GetField("airLossParameterTrigger", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(snapshots);
        var tubeObject = new GameObject("CloneTube");
        tubeObject.AddComponent<PhotonView>();
        var tube = tubeObject.AddComponent<CloneTube>();
        var button = new GameObject("EntryButton");
        button.AddComponent<BoxCollider>();
        tube.entryButton = button.AddComponent<HoldClickerInteractable>();
        var character = new GameObject("Character");
        // Inactive while its ability list is set, so the locomotion starts with the respawn
        // ability.
        character.SetActive(false);
        var respawn = new ClonetubeRespawn();
        character.AddComponent<CustomCharacterLocomotion>().Abilities = new Opsive.UltimateCharacterController.Character.Abilities.Ability[] { respawn };
        character.SetActive(true);
        Engine.RunFrames(1);
        // Air loss at 1 and the dying snapshot playing give the respawn something to reset.
        airLoss.Value = 1f;
        dying.Play();
        respawn._respawnClonetube = tube;

        // Called directly with a default context, after the tube was assigned on the respawn
        // ability.
        respawn.RespawnPressed(default);

        Assert.Equal(0f, airLoss.Value);
        Assert.False(dying.IsPlaying());
    }
}
