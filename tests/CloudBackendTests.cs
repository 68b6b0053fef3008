/*
 * Logs into the backend under a custom ID, writes two user-data keys, then checks two things: the
 * sync controller's static read returns one stored value, and DeleteAllData fires its callback
 * once every key is gone. Each backend call completes asynchronously, so frames run before any
 * result is read.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

/// <summary>
/// The project's cloud code against the backend: the cloud sync controller reading and clearing the
/// signed-in player's data.
/// </summary>
[Collection("Engine")]
public class CloudBackendTests
{
    [Fact]
    public void CloudSyncReadsAKeyAndDeletingAllDataClearsEveryKeyBeforeItReports()
    {
        Engine.Reset();
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = "cloud-sync", CreateAccount = true }, _ => { }, _ => { });
        Engine.RunFrames(2);
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = new Dictionary<string, string> { { "Loadout", "2" }, { "Rewards", "[1]" } } }, _ => { }, _ => { });
        Engine.RunFrames(2);

        // ReadFromCloud returns a handle whose Result is only filled in after the following frames
        // run.
        var read = CloudSyncController.ReadFromCloud("Loadout");
        Engine.RunFrames(2);
        Assert.Equal("2", read.Result);

        var controller = new GameObject("CloudSync").AddComponent<CloudSyncController>();
        bool completed = false;
        controller.DeleteAllData(() => completed = true);
        Engine.RunFrames(10);

        Assert.True(completed);
        var keys = CloudSyncController.GetKeys();
        Engine.RunFrames(2);
        Assert.Empty(keys.Result);
    }
}
