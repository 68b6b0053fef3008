/*
 * Service that creates the game's settings, reads them from the "Settings.json" user file through
 * PlatformServices, writes them back, and applies them. Initialize runs CreateAndLoadSettings,
 * which sets _hasLoaded (exposed as IsRunning) only after loading, saving and applying have
 * finished. Save starts a write coroutine on CoroutineHelper.Current and returns at once. Both
 * reading and writing wrap the settings in a SettingsModel and yield frame by frame until the
 * platform callback delivers a result marked isDone.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using FMODUnity;
using FMOD.Studio;
using TMPro;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using UnityEngine.UI;

using SYSALIN;
using PlatformAbstractionLayer;
using Sirenix.OdinInspector;

/// <summary>
/// Service that owns the single GameSettings instance. The static accessors all go through
/// Instance, which makes the service on first use.
/// </summary>
public partial class SettingsManager : ServiceBase<SettingsManager>
{
    public const    string      FILENAME    = "Settings.json";

    /// <summary>
    /// Static, so the flag is shared by every instance; nothing here sets it back to false.
    /// </summary>
    public static  bool        _hasLoaded;

    public GameSettings _currentSettings;
    
    public Queue<Coroutine> _writeQueue;


    /// <summary>
    /// Null until CreateAndLoadSettings has created the settings.
    /// </summary>
    public static  GameSettings     CurrentSettings       { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return Instance._currentSettings; } }
    public static  bool             IsRunning            { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return _hasLoaded; } }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static void Save() => Instance.InternalSave();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static void ApplySettings() => Instance.InternalApplySettings();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override IEnumerator Initialize()
    {
        yield return CreateAndLoadSettings();

        Debug.Log("Successfully Loaded: Settings Manager");
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void Tick(float dt)
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void Shutdown()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void InternalSave()
    {
        // The Coroutine handle is discarded, so callers cannot wait for or stop the write; each
        // call starts its own write with a fresh SettingsModel.
        _ = CoroutineHelper.Current.StartCoroutine(SaveWriterAsync());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void InternalApplySettings()
    {
        // Applies the settings currently held, including any edits made since loading.
        SetGameSettings(_currentSettings);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void SetGameSettings(GameSettings gameSettings)
    {
        gameSettings.ApplyAllSettings();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public IEnumerator CreateAndLoadSettings()
    {
        // Order: create the settings, reset to defaults, read the saved file over them, write them
        // to the file, apply them, then flag as loaded.
        _currentSettings = new GameSettings();
        // Defaults come first, so any value the file does not hold keeps its default.
        _currentSettings.ResetToDefault();

        yield return LoadReaderAsync();

        // Waits until the platform callback reports isDone before the settings are applied.
        yield return SaveWriterAsync();

        // Applied only after the write coroutine has finished.
        InternalApplySettings();

        // Set last, so IsRunning stays false until the settings are loaded, saved and applied.
        _hasLoaded = true;

        yield return null;
    }
    
    /// <summary>
    /// Reads Settings.json, when the platform holds one, into every settings group; what the file
    /// lacks keeps the group's value.
    /// </summary>
    public IEnumerator LoadReaderAsync()
    {
        // The callback replaces this result; the loop below ends only once a result with isDone
        // set has arrived.
        var result = new GameSaveResult();
        // The model wraps the settings; the platform fills it from the file, and each group then
        // reads its values from it.
        SettingsModel settingsModel = new SettingsModel(_currentSettings);
        PlatformServices.LoadUserFile(FILENAME, settingsModel, loaded => result = loaded);

        while (!result.isDone)
        {
            yield return null;
        }

        // On failure, the groups are not loaded and keep the defaults set before the read.
        if (result.success)
        {
            foreach (var group in _currentSettings.Groups)
            {
                group.Load(settingsModel);
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public IEnumerator SaveWriterAsync()
    {
        var result = new GameSaveResult();

        // The local function captures result, so the loop below sees the value the callback
        // assigns.
        void OnFileSystemResponse(GameSaveResult fileSystemResult) => result = fileSystemResult;

        // The model is built when the coroutine starts, so the values written are those held at
        // that time.
        SettingsModel settingsModel = new SettingsModel(_currentSettings);
        PlatformServices.SaveUserFile(FILENAME, settingsModel, OnFileSystemResponse);

        while (!result.isDone)
        {
            yield return null;
        }
    }
}
