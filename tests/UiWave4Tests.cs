using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// ui-code-client-root leftovers: settings loaded back at the start (job 10).
/// </summary>
[Collection("Engine")]
public class UiWave4Tests
{
    /// <summary>
    /// Each reset of the engine starts on a fresh machine: the platform's saved user files go with
    /// it, so no test reads what another saved.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void ForgetSavedFilesOnReset()
    {
        Engine.Resetting += ((Dictionary<string, string>)PlatformServices.SavedFiles).Clear;
    }

    /// <summary>
    /// Job 10: the services start the settings; a choice saved to Settings.json is back in the
    /// settings at the next start, and a start with no file keeps the defaults.
    /// </summary>
    [Fact]
    public void SettingsSavedToTheFileComeBackAtTheNextStart()
    {
        Engine.Reset();
        StartServices();
        Assert.True(SettingsManager.IsRunning);
        Assert.Equal(2, Shadows().Index);

        Shadows().Index = 3;
        SettingsManager.CurrentSettings.Audio.MusicVolumeSetting.Power = 0.33f;
        SettingsManager.Save();
        Engine.RunFrames(2);

        Object.Destroy(SYSALIN.Services.Instance.gameObject);
        StartServices();
        Assert.Equal(3, Shadows().Index);
        Assert.Equal(0.33f, SettingsManager.CurrentSettings.Audio.MusicVolumeSetting.Power, 4);
        Assert.False(SettingsManager.CurrentSettings.HasChanges);

    }

    static StringListSetting Shadows() =>
        SettingsManager.CurrentSettings.Graphics.Settings.OfType<SettingShadowQuality>().Single().GetSetting<StringListSetting>();

    /// <summary>
    /// The boot scene as the program starts it, with the shipped settings: Services starts every
    /// service, then loads scene 1.
    /// </summary>
    static void StartServices()
    {
        Resources.Register(GameSettings.DEFAULTS_PATH, ProjectTextAsset("src/UI/Settings/Resources/GameSettings.json"));
        SYSALIN.Services.IsInitialized = false;
        SceneManager.RegisterBuildScene(0, "Boot", () => new GameObject("Services").AddComponent<SYSALIN.Services>());
        SceneManager.RegisterBuildScene(1, "Main");
        SceneManager.LoadScene(0);
        Engine.RunFrames(20);
    }

    /// <summary>
    /// A text file of the project as the engine imports it, found from the test's folder up.
    /// </summary>
    static TextAsset ProjectTextAsset(string path)
    {
        var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, path)))
            dir = dir.Parent;
        return new TextAsset(File.ReadAllText(Path.Combine(dir.FullName, path)));
    }
}
