/*
 * Batches key-value writes to PlayFab cloud storage. Write and QueueDelete add entries to
 * toWriteData, FixedUpdate flushes them about every DATA_SAVE_INTERVAL seconds, and WriteData
 * sends the whole batch as one dictionary through PALPlayFab.PlayFabCloud.Cloud.Save. isWriting
 * lets only one save run at a time, so entries queued meanwhile wait for a later flush.
 * WriteComplete passes success or failure to each callback in the batch, while static helpers
 * read, list and clear keys directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class CloudSyncController : MonoBehaviour
{
    public const int RETRY_LIMIT = 5;
    public const float DATA_SAVE_INTERVAL = 1f;

    public float TimePassed = 0f;
    public bool isWriting = false;

    /// <summary>
    /// Set in Awake, so it stays null until this component has woken; a later instance's Awake
    /// replaces it.
    /// </summary>
    public static CloudSyncController Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get => _instance;
        [MethodImpl(MethodImplOptions.NoInlining)]set => _instance = value;
    }
    public static CloudSyncController _instance;

    public List<CloudDataEntry> toWriteData;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
        toWriteData = new List<CloudDataEntry>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void QueueDelete(string key, Action<bool> onComplete = null)
    {
        // A delete is a queued write of null, and it also drops any pending write for the key.
        Write(key, null, true, onComplete);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Write(string key, string data, bool overriding = true, Action<bool> onComplete = null)
    {
        // An overriding write replaces the one still waiting for the same key.
        if (overriding)
        {
            RemoveEntry(key);
        }
        toWriteData.Add(new CloudDataEntry(key, data, onComplete));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveEntry(string key)
    {
        // Removes every pending entry with this key, and their callbacks are dropped without being
        // called.
        toWriteData.RemoveAll(entry => entry.Key == key);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FixedUpdate()
    {
        // With a fixedDeltaTime of 0.02 it takes about 50 ticks to reach 1 second; the timer then
        // resets to zero, so any overshoot is discarded.
        TimePassed += Time.fixedDeltaTime;
        if (TimePassed < DATA_SAVE_INTERVAL)
        {
            return;
        }
        TimePassed = 0f;
        WriteData();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ForceWrite()
    {
        // Resets the timer so the next periodic flush is a full interval away; if a save is
        // already running, WriteData returns and the entries stay queued.
        TimePassed = 0f;
        WriteData();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteData()
    {
        if (isWriting || toWriteData.Count == 0)
        {
            return;
        }
        isWriting = true;
        // Copying and then clearing lets writes made during the save collect in the emptied list
        // for the next batch.
        var savingEntries = new List<CloudDataEntry>(toWriteData);
        toWriteData.Clear();
        var dataToSave = new Dictionary<string, object>();
        foreach (var entry in savingEntries)
        {
            // If non-overriding writes queued one key twice, the later value wins here, yet both
            // callbacks still run in WriteComplete.
            dataToSave[entry.Key] = entry.Value;
        }
        var saveTask = PALPlayFab.PlayFabCloud.Cloud.Save(dataToSave);
        saveTask.GetAwaiter().OnCompleted(() => WriteComplete(dataToSave, saveTask, savingEntries));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteComplete(Dictionary<string, object> dataToSave, Task saveTask, List<CloudDataEntry> savingEntries)
    {
        isWriting = false;
        // A faulted or cancelled task counts as failure; failed entries are reported but not
        // queued again.
        bool saved = saveTask.Status == TaskStatus.RanToCompletion;
        if (!saved)
        {
            Debug.LogError($"Cloud save of {string.Join(", ", dataToSave.Keys)} failed: {saveTask.Exception?.GetBaseException().Message}");
        }
        foreach (var entry in savingEntries)
        {
            entry.OnComplete?.Invoke(saved);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static async Task<List<String>> GetKeys()
    {
        return await PALPlayFab.PlayFabCloud.Cloud.GetAllKeys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static async Task<String> ReadFromCloud(string key)
    {
        return await PALPlayFab.PlayFabCloud.Cloud.Load<string>(key);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DeleteAllData(Action onComplete = null)
    {
        var keysAsync = GetKeys();
        // Lists all keys, then DeleteKeys clears them one at a time in list order before calling
        // onComplete.
        keysAsync.GetAwaiter().OnCompleted(() => DeleteKeys(keysAsync.Result, onComplete));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public async void DeleteKeys(List<String> keysAsyncResult, Action onComplete)
    {
        foreach (var key in keysAsyncResult)
            await PALPlayFab.PlayFabCloud.Cloud.Clear(key);
        
        onComplete?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static async void DeleteKey(string key)
    {
        await PALPlayFab.PlayFabCloud.Cloud.Clear(key);
    }

    /// <summary>
    /// A null Value marks a delete, and OnComplete receives whether the batch holding this entry
    /// saved.
    /// </summary>
    public struct CloudDataEntry
    {
        public string Key;
        public string Value;
        public Action<bool> OnComplete;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CloudDataEntry(string key, string value, Action<bool> onComplete)
        {
            Key = key;
            Value = value;
            OnComplete = onComplete;
        }
    }
}
