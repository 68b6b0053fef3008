/*
 * Drives the ping-pong, hold and hammer consoles and their HUDs through the Engine test harness,
 * sending key presses through OnAbilityInput and stepping time with Engine.RunFrame. Each test
 * resets the engine and builds a console from a profile asset. Where a HUD is tested, every UI
 * element it references is built by hand, the console is activated, and only then is the HUD
 * connected through its own Activate. Helpers build the shared HUD texts and a one-obstacle
 * ping-pong console, map an obstacle to its key, and step frames until the cursor's contact with
 * the obstacle reaches a wanted state.
 */
using Code.Gameplay.Cryptics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 41 of ui-code-client-root: the ping-pong console and the cryptic HUDs, from the console's
/// activation and the player's key presses.
/// </summary>
[Collection("Engine")]
public class CrypticConsoleHudsTests
{
    /// <summary>
    /// Job 41: on the ping-pong console the bouncing cursor must be over an obstacle when its key
    /// is pressed; a press beside it or with the other key fails and starts over, the matching key
    /// clears the last obstacle and solves the console.
    /// </summary>
    [Fact]
    public void APingPongConsoleIsSolvedByHittingItsObstacleWithItsKey()
    {
        Engine.Reset();
        // Seeding Unity's random generator makes the obstacle's placement and type the same on
        // every run, so the frame loops reach the same states each time.
        Random.InitState(41);
        // A chance of 1 makes every obstacle start with one hit point, so a single correct hit
        // clears it and solves the console.
        var pingPong = NewPingPong(chanceToBe1Hp: 1);
        int fails = 0, successes = 0;
        pingPong.OnFail += _ => fails++;
        pingPong.CompletionSuccess.AddListener(_ => successes++);
        pingPong.Activate();
        // The profile's minimum and maximum are both 1, so exactly one obstacle is spawned, and
        // RunUntil and KeyOf work on Obstacles[0].
        Assert.Single(pingPong.Obstacles);

        // With the cursor off the obstacle, any key press counts as a fail.
        RunUntil(pingPong, colliding: false);
        pingPong.OnAbilityInput(new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Down));
        Assert.Equal(1, fails);

        RunUntil(pingPong, colliding: true);
        var obstacle = pingPong.Obstacles[0];
        var key = KeyOf(obstacle);
        // This picks the opposite arrow to the obstacle's own key, so the press lands on the
        // obstacle with the wrong key.
        var otherKey = key == AbilityInputAction.Up ? AbilityInputAction.Down : AbilityInputAction.Up;
        pingPong.OnAbilityInput(new AbilityInputData(otherKey, AbilityInputActionType.Down));
        Assert.Equal(2, fails);
        Assert.False(obstacle.IsDeactivated);

        // A fail starts the console over, so the cursor has to be brought back onto the obstacle.
        // Obstacles[0] is read again on the next line rather than reusing the earlier reference.
        RunUntil(pingPong, colliding: true);
        pingPong.OnAbilityInput(new AbilityInputData(KeyOf(pingPong.Obstacles[0]), AbilityInputActionType.Down));

        Assert.Equal(2, fails);
        Assert.Equal(1, successes);
        Assert.True(pingPong.CompletedSuccessfully);
        // Once the console is solved, it no longer holds a cursor.
        Assert.Null(pingPong.Cursor);
    }

    /// <summary>
    /// Job 41: the ping-pong HUD connected to the console lays a gizmo over the obstacle and the
    /// cursor on the slider, shows a key gizmo a hit point and the console's texts, and a hit that
    /// leaves the obstacle one hit point shows it weak with one key.
    /// </summary>
    [Fact]
    public void ThePingPongHudFollowsTheConsolesCursorAndObstacle()
    {
        Engine.Reset();
        Random.InitState(41);
        // A chance of 0 gives the obstacle more than one hit point, so it survives the first hit
        // and the weak state can be checked.
        var pingPong = NewPingPong(chanceToBe1Hp: 0);
        var hudObject = new GameObject("PingPongHUD");
        // The object stays inactive while its fields are filled, so Unity delays the HUD's Awake
        // and OnEnable until SetActive(true) runs with every reference already set.
        hudObject.SetActive(false);
        var hud = hudObject.AddComponent<HUD_CrypticPingPong>();
        hud.sliderRect = new GameObject("Slider").AddComponent<RectTransform>();
        hud.sliderRect.sizeDelta = new Vector2(200, 20);
        hud.cursorRect = new GameObject("CursorGizmo").AddComponent<RectTransform>();
        var gizmo = new GameObject("ObstacleGizmo").AddComponent<HUD_CrypticPingPongObstacle>();
        gizmo.ObstacleRect = gizmo.gameObject.AddComponent<RectTransform>();
        gizmo.BaseImage = gizmo.gameObject.AddComponent<Image>();
        gizmo.KeyGizmos = new[] { NewKeyGizmo(gizmo.transform), NewKeyGizmo(gizmo.transform) };
        hud.obstacleGizmo = gizmo;
        hud.ObstacleColor = Color.red;
        hud.WeakObstacleColor = Color.yellow;
        hud._crypticInfo = NewCrypticInfo();
        hud._activityInfo = new GameObject("Activity").AddComponent<TextMeshProUGUI>();
        hud._interactingInfo = new GameObject("Interacting").AddComponent<TextMeshProUGUI>();
        hud._quittingInfo = new GameObject("Quitting").AddComponent<TextMeshProUGUI>();
        hudObject.SetActive(true);

        pingPong.Activate();
        hud.Activate(pingPong);
        RunUntil(pingPong, colliding: true);
        // One more frame lets the HUD copy the console's latest cursor and obstacle positions into
        // its rects.
        Engine.RunFrame();

        Assert.Equal("Hit the keys", hud._activityInfo.text);
        var shown = Assert.Single(hud._obstaclesHUD);
        var obstacle = pingPong.Obstacles[0];
        // The slider is 200 wide, so the obstacle's normalized position scales to x. For example,
        // 0.25 maps to 50, checked to three decimal places.
        Assert.Equal(obstacle.Position * 200, shown.ObstacleGizmo.ObstacleRect.anchoredPosition.x, 3);
        // The cursor keeps moving between the HUD's update and this check, so two frames of travel
        // are allowed either way. With velocity 1 and a 0.02 s frame, that is 4 units per frame,
        // giving ±8.
        float frameMove = 200 * pingPong.Cursor.CursorVelocity * Time.deltaTime;
        Assert.InRange(hud.cursorRect.anchoredPosition.x, pingPong.Cursor.CursorPosition * 200 - 2 * frameMove, pingPong.Cursor.CursorPosition * 200 + 2 * frameMove);
        // One key gizmo is shown per remaining hit point, so the second gizmo being active means
        // two hit points are left.
        Assert.True(shown.ObstacleGizmo.KeyGizmos[1].gameObject.activeSelf);
        Assert.Equal(Color.red, shown.ObstacleGizmo.BaseImage.color);
        Assert.True(shown.ObstacleGizmo.KeyGizmos[0].arrowHighlight.activeSelf);

        pingPong.OnAbilityInput(new AbilityInputData(KeyOf(obstacle), AbilityInputActionType.Down));

        // The hit takes one hit point, leaving the obstacle weak. The HUD should then show only
        // the first key gizmo and switch to the weak colour.
        Assert.Equal(1, obstacle.HP);
        Assert.True(shown.ObstacleGizmo.KeyGizmos[0].gameObject.activeSelf);
        Assert.False(shown.ObstacleGizmo.KeyGizmos[1].gameObject.activeSelf);
        Assert.Equal(Color.yellow, shown.ObstacleGizmo.BaseImage.color);
    }

    /// <summary>
    /// Job 41: the hold HUD connected to the console paints a marker over the skill check's window,
    /// drops it when the check is passed, fills its slider with the progress and hides once the
    /// console is solved.
    /// </summary>
    [Fact]
    public void TheHoldHudMarksTheSkillCheckAndHidesWhenSolved()
    {
        Engine.Reset();
        var hold = new GameObject("HoldConsole").AddComponent<CrypticHold>();
        hold.HoldProfileData = ScriptableObject.CreateInstance<CrypticHoldProfileData>();
        // Progress rises by 1 per second while the key is held. The single skill check's window
        // covers progress 0.4 to 0.6.
        hold.HoldProfileData.Profile = new CrypticHoldProfile
        {
            ProgressPerSecond = 1,
            SkillChecks = new System.Collections.Generic.List<InputSkillCheck> { new() { LowerEnd = 0.4f, UpperEnd = 0.6f } },
        };
        var hudObject = new GameObject("HoldHUD");
        hudObject.SetActive(false);
        var hud = hudObject.AddComponent<HUD_CrypticHold>();
        hud._minigameField = new GameObject("Slider").AddComponent<Slider>();
        hud.fillArea = new GameObject("FillArea").AddComponent<RectTransform>();
        hud.obstaclePrefab = new GameObject("Marker").AddComponent<RectTransform>();
        hud._crypticInfo = NewCrypticInfo();
        hud._activityInfo = new GameObject("Activity").AddComponent<TextMeshProUGUI>();
        hud._interactingInfo = new GameObject("Interacting").AddComponent<TextMeshProUGUI>();
        hud._quittingInfo = new GameObject("Quitting").AddComponent<TextMeshProUGUI>();
        hudObject.SetActive(true);
        var press = new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Down);
        var release = new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Up);

        hold.Activate();
        hud.Activate(hold);
        var marker = Assert.Single(hud.ActiveSkillChecks);
        // The marker's anchors span the window horizontally and the slider's full height.
        Assert.Equal(new Vector2(0.4f, 0), marker.anchorMin);
        Assert.Equal(new Vector2(0.6f, 1), marker.anchorMax);

        hold.OnAbilityInput(press);
        // The key is held until progress passes 0.5, the middle of the window, with a 200-frame
        // cap so the loop always ends.
        for (int i = 0; i < 200 && hold.NormalizedProgress < 0.5f; i++)
        {
            Engine.RunFrame();
        }
        // Releasing inside the window passes the check, and the HUD then removes its marker.
        hold.OnAbilityInput(release);
        Engine.RunFrame();
        Assert.Empty(hud.ActiveSkillChecks);
        Assert.Equal(hold.NormalizedProgress, hud._minigameField.value);

        hold.OnAbilityInput(press);
        // 200 frames of holding are given to cover the remaining half of the progress.
        Engine.RunFrames(200);
        Assert.True(hold.CompletedSuccessfully);
        Assert.False(hudObject.activeSelf);
    }

    /// <summary>
    /// Job 41: the hammer HUD fills its slider with the console's progress, tap by tap with its
    /// sound, and hides once the console is solved.
    /// </summary>
    [Fact]
    public void TheHammerHudFillsWithTheTapsAndHidesWhenSolved()
    {
        Engine.Reset();
        var hammer = new GameObject("HammerConsole").AddComponent<CrypticHammer>();
        hammer.HammerProfileData = ScriptableObject.CreateInstance<CrypticHammerProfileData>();
        // Each tap adds 0.3, and progress decays by 0.5 per second when no tap comes.
        hammer.HammerProfileData.Profile = new CrypticHammerProfile { ProgressPerTap = 0.3f, PassiveProgressDecayPerSecond = 0.5f };
        var hudObject = new GameObject("HammerHUD");
        var hud = hudObject.AddComponent<HUD_CrypticHammer>();
        hud._minigameField = new GameObject("Slider").AddComponent<Slider>();
        hud._successfulInputSoundEventReference = FMODUnity.EventReference.Find("event:/UI/HammerTap");
        hud._crypticInfo = NewCrypticInfo();
        hud._activityInfo = new GameObject("Activity").AddComponent<TextMeshProUGUI>();
        hud._interactingInfo = new GameObject("Interacting").AddComponent<TextMeshProUGUI>();
        hud._quittingInfo = new GameObject("Quitting").AddComponent<TextMeshProUGUI>();
        var tap = new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Down);

        hammer.Activate();
        hud.Activate(hammer);
        Assert.Equal("Hacking", hud._interactingInfo.text);
        hammer.OnAbilityInput(tap);
        hammer.OnAbilityInput(tap);
        Engine.RunFrame();
        Assert.Equal(hammer.NormalizedProgress, hud._minigameField.value);
        // Two taps give 0.6, and the single frame's decay pulls it a little lower. That keeps it
        // within 0.5 to 0.6 as long as the frame lasts no more than 0.2 s.
        Assert.InRange(hud._minigameField.value, 0.5f, 0.6f);
        // Each successful tap starts one instance of the sound event, so two taps leave two
        // instances.
        FMODUnity.RuntimeManager.GetEventDescription(hud._successfulInputSoundEventReference).getInstanceList(out var taps);
        Assert.Equal(2, taps.Length);

        // No frame runs between these taps, so nothing decays. Starting near 0.6, three taps of
        // 0.3 carry progress past the end.
        for (int i = 0; i < 3; i++)
        {
            hammer.OnAbilityInput(tap);
        }
        Assert.True(hammer.CompletedSuccessfully);
        Assert.False(hudObject.activeSelf);
    }

    /// <summary>
    /// These are the shared texts that the HUD tests expect to find in the activity and interacting
    /// labels.
    /// </summary>
    private static HUD_CrypticInfo NewCrypticInfo()
    {
        var info = ScriptableObject.CreateInstance<HUD_CrypticInfo>();
        info.ActivityInfo = new DefaultableLocalizedString("Hit the keys", null);
        info.InteractingInfo = new DefaultableLocalizedString("Hacking", null);
        info.QuittingInfo = new DefaultableLocalizedString("Leave", null);
        return info;
    }

    /// <summary>
    /// The cursor moves at 1 per second with width 0.1, and the profile allows exactly one
    /// obstacle.
    /// </summary>
    private static CrypticPingPong NewPingPong(float chanceToBe1Hp)
    {
        var pingPong = new GameObject("PingPongConsole").AddComponent<CrypticPingPong>();
        pingPong.ReferenceCursor = new GameObject("Cursor").AddComponent<CrypticPingPongCursor>();
        pingPong.ReferenceObstacle = new GameObject("Obstacle").AddComponent<CrypticPingPongObstacle>();
        pingPong.PingPongProfileData = ScriptableObject.CreateInstance<CrypticPingPongProfileData>();
        pingPong.PingPongProfileData.Profile = new CrypticPingPongProfile
        {
            CursorVelocity = 1,
            CursorWidth = 0.1f,
            MinNumberObstacles = 1,
            MaxNumberObstacles = 1,
            ObstacleChanceToBe1Hp = chanceToBe1Hp,
        };
        return pingPong;
    }

    private static HUD_CrypticKeyGizmo NewKeyGizmo(Transform parent)
    {
        var key = new GameObject("Key").AddComponent<HUD_CrypticKeyGizmo>();
        key.transform.SetParent(parent);
        key.baseImage = key.gameObject.AddComponent<Image>();
        key.arrowHighlight = new GameObject("Arrow");
        return key;
    }

    /// <summary>
    /// A W obstacle is cleared with the Up key, and any other type with Down.
    /// </summary>
    private static AbilityInputAction KeyOf(CrypticPingPongObstacle obstacle)
    {
        return obstacle.Type == ObstacleType.W ? AbilityInputAction.Up : AbilityInputAction.Down;
    }

    /// <summary>
    /// Steps frames until the cursor's contact with the first obstacle equals colliding. The loop
    /// stops after 1000 frames, and the assertion then fails the test if that state was never
    /// reached.
    /// </summary>
    private static void RunUntil(CrypticPingPong pingPong, bool colliding)
    {
        for (int i = 0; i < 1000 && pingPong.Cursor.IsCollidingObstacle(pingPong.Obstacles[0]) != colliding; i++)
        {
            Engine.RunFrame();
        }
        Assert.Equal(colliding, pingPong.Cursor.IsCollidingObstacle(pingPong.Obstacles[0]));
    }
}
