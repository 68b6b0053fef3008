/*
 * Each test drives one core system through its public calls and checks what it can observe. The
 * message hub delivers by name until the listeners are unbound. The fade reaches full black and
 * then calls back. The debug camera input reads the mean of its recent values. Profile sections go
 * to saved data and come back by name. The main menu sets the music state each time it is enabled.
 * Background entries are found by system guid.
 */
using System.Collections.Generic;
using SYSALIN;
using SYSALIN.Client.UI;
using SYSALIN.Cloud;
using SYSALIN.Galaxy.Orbits;
using PlayFab;
using PlayFab.ClientModels;
using SYSALIN.Network;
using SYSALIN.Profile;
using SYSALIN.UI.MainMenu;
using SYSALIN.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The SYSALIN core systems: the message hubs listeners subscribe through, the cloud profile's
/// storage, the local profile's saved sections, the sector background lists, the main menu music, the screen fade and the debug camera's input smoothing.
/// </summary>
public class SysalinCoreTests
{
    /// <summary>
    /// xUnit makes a new instance of this class for every test, so this reset runs before each test
    /// and no test sees objects or subscriptions left by another.
    /// </summary>
    public SysalinCoreTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void MessageHubDeliversByNameUntilTheListenersAreUnbound()
    {
        var listeners = new AutoUnsubscribeCollection();
        var received = new List<string>();
        // The subscription is bound to the collection so that one Unsubscribe call drops it. The
        // handler joins the message to the flag, and a bool prints as "True", so the expected
        // entry is "hull breachTrue".
        listeners.Bind(MessageHub.GlobalInstance.Subscribe<string, bool>("ChatterMsgComplete", (message, complete) => received.Add(message + complete)));

        // The handler is subscribed on GlobalInstance but this publish goes through Instance, and
        // the assertion needs it delivered.
        MessageHub.Instance.Publish("hull breach", true, "ChatterMsgComplete");
        // A different name reaches no listener of "ChatterMsgComplete".
        MessageHub.Instance.Publish("ignored", true, "ChatterMsgBegin");
        listeners.Unsubscribe();
        // This publish comes after the unbind, so the list keeps exactly one entry.
        MessageHub.Instance.Publish("after unbind", true, "ChatterMsgComplete");

        Assert.Equal(new[] { "hull breachTrue" }, received);
    }

    [Fact]
    public void FadeToBlackDarkensTheScreenThenCallsBack()
    {
        var fade = new GameObject("Fade").AddComponent<FadeController>();
        fade._blackImage = new GameObject("Black").AddComponent<Image>();
        // The image starts fully transparent, so the later alpha of 1 can only come from the fade.
        fade._blackImage.color = new Color(0, 0, 0, 0);
        bool calledBack = false;

        fade.FadeToBlack(() => calledBack = true, 0.5f);
        // The flag is already set when the call returns, before any frame has run.
        Assert.True(fade.isFadedOut);
        // The test relies on 60 frames outlasting the 0.5-second fade.
        Engine.RunFrames(60);

        Assert.True(calledBack);
        Assert.Equal(1f, fade._blackImage.color.a, 3);
    }

    [Fact]
    public void DebugCameraInputIsTheMeanOfItsLastValues()
    {
        // The window holds two values. After 2 alone the mean is 2. After 4 and 8 the 2 has
        // dropped out, so x is (4+8)/2 = 6 and y is (0+2)/2 = 1.
        var input = new SmoothingQueueVector3(2);

        input.RecordNewValue(new Vector3(2, 0, 0));
        Assert.Equal(2f, input.smoothedReadout.x, 4);
        input.RecordNewValue(new Vector3(4, 0, 0));
        input.RecordNewValue(new Vector3(8, 2, 0));

        Assert.Equal(6f, input.smoothedReadout.x, 4);
        Assert.Equal(1f, input.smoothedReadout.y, 4);
    }

    [System.Serializable]
    public class SavedSection
    {
        public int level;
        public string nickname;
    }

    [Fact]
    public void ProfileSectionSavedUnderItsNameIsLoadedBackIntoAFreshSection()
    {
        // The section is stored in PlayerPrefs under its name with a "_SAVE_" prefix, as JSON
        // object text.
        SaveDataUtility.Save("playerProfileData", SaveDataUtility.CreateData(new SavedSection { level = 7, nickname = "Vega" }));

        var loaded = new SavedSection();
        SaveDataUtility.LoadAssetData("playerProfileData").Populate(loaded);
        var untouched = new SavedSection { level = 1 };
        // Loading a name that was never saved leaves the target's fields as they were, so level
        // stays 1.
        SaveDataUtility.LoadAssetData("neverSaved").Populate(untouched);

        Assert.Equal(7, loaded.level);
        Assert.Equal("Vega", loaded.nickname);
        Assert.Equal(1, untouched.level);
        Assert.StartsWith("{", PlayerPrefs.GetString("_SAVE_playerProfileData"));
    }

    [Fact]
    public void FilesSavedUnderTwoNamesAreEachLoadedBackByTheirName()
    {
        // Two names are saved so the check shows that each name reads back its own JSON text, not
        // the last one written.
        PlayerProfileLocalSave.SaveFile("colorDefaults", "{\"hue\":1}");
        PlayerProfileLocalSave.SaveFile("hudLayout", "{\"scale\":2}");

        Assert.Equal("{\"hue\":1}", SaveDataUtility.LoadAssetData("colorDefaults").json);
        Assert.Equal("{\"scale\":2}", SaveDataUtility.LoadAssetData("hudLayout").json);
    }

    [Fact]
    public void MainMenuTurnsTheMusicToItsStateEachTimeItIsEnabled()
    {
        var music = new GameObject("Music").AddComponent<CGOnwards_MusicHandler>();
        var menu = new GameObject("MainMenu");
        // The object is inactive while the trigger is added, so the SetActive(true) below is the
        // enable that sets the state.
        menu.SetActive(false);
        menu.AddComponent<MainMenuMusicTrigger>();
        Assert.Equal(CGOnwards_MusicHandler.AudioState.None, music.CurrentAudioState);

        menu.SetActive(true);
        Assert.Equal(CGOnwards_MusicHandler.AudioState.MainMenu, music.CurrentAudioState);

        // The state is reset to None and the object is toggled, showing the trigger acts on every
        // enable, not only the first.
        music.SetAudioState(CGOnwards_MusicHandler.AudioState.None);
        menu.SetActive(false);
        menu.SetActive(true);
        Assert.Equal(CGOnwards_MusicHandler.AudioState.MainMenu, music.CurrentAudioState);
    }

    [Fact]
    public void SectorBackgroundObjectsAreFoundByTheSystemGuidInTheLoadedList()
    {
        var objects = ScriptableObject.CreateInstance<BackgroundObjectList>();
        objects.list.Add(new BackgroundObjectList.Entry
        {
            guid = "system-1",
            objectListB = { new BackgroundObjectPrefab { filepath = "Nebula", objectName = "Nebula", position = new Vector3(2, -1, 0.5f) } }
        });

        // TryForGuid is static, yet it finds the entry added to this newly created list, and it
        // returns false for an unknown guid.
        Assert.True(BackgroundObjectList.TryForGuid("system-1", out var entry));
        Assert.Equal("Nebula", entry.objectListB[0].objectName);
        Assert.False(BackgroundObjectList.TryForGuid("system-2", out _));
    }
}
