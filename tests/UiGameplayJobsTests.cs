/*
 * These tests cover a cryptic key combo and the bulletin's news and voice line, all without a UI
 * layout. The combo is fed a key sequence and its fail and success counts are checked. The
 * bulletin reads a seed from the room's "BNS" property, builds its news once from that seed, and
 * ignores a later seed. Ending a voice line releases the FMOD instance it held.
 */
using System.Collections.Generic;
using Code.UI.BulletinNews;
using ExitGames.Client.Photon;
using Gameplay.Cryptic;
using Photon.Pun;
using SYSALIN.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs of the UI, Code and root files that run without a layout: cryptics, the bulletin news.
/// </summary>
public class UiGameplayJobsTests
{
    [Fact]
    public void AKeyComboFailsOnAWrongKeyAndIsSolvedByTheWholeComboOnce()
    {
        Engine.Reset();
        var combo = new GameObject("cryptic").AddComponent<CrypticKeyCombo>();
        combo.combo = new List<AbilityInputAction> { AbilityInputAction.Up, AbilityInputAction.Left, AbilityInputAction.Right };
        int fails = 0, successes = 0;
        combo.OnFail += _ => fails++;
        combo.CompletionSuccess.AddListener(_ => successes++);

        combo.Activate();
        // Trace: Up matches and Down breaks the combo, which is the one fail. Up, Left, Right then
        // complete it for the one success. The trailing Up adds neither a fail nor a success.
        foreach (var key in new[] { AbilityInputAction.Up, AbilityInputAction.Down, AbilityInputAction.Up, AbilityInputAction.Left, AbilityInputAction.Right, AbilityInputAction.Up })
        {
            combo.OnAbilityInput(new AbilityInputData(key, AbilityInputActionType.Down));
        }

        Assert.Equal(1, fails);
        Assert.Equal(1, successes);
        Assert.True(combo.CompletedSuccessfully);
    }

    [Fact]
    public void TheBulletinBuildsItsNewsOnceFromTheRoomsSeedAndLeavesALaterSeedAlone()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // With no post-game results set, the filler list is what the supplier builds from.
        PostGameManager.Instance.ServerPostGameResults = null;
        var bulletinObject = new GameObject("Bulletin");
        bulletinObject.SetActive(false);
        bulletinObject.AddComponent<PhotonView>().ViewID = 4100;
        var bulletin = bulletinObject.AddComponent<BulletinManager>();
        var supplier = bulletin.newsSupplier = bulletinObject.AddComponent<BulletinNewsSupplier>();
        supplier.genericFillerNewsList = ScriptableObject.CreateInstance<BulletinNewsEntryList>();
        supplier.genericFillerNewsList.newsEntries = new List<BulletinNewsEntry>();
        // There are five filler entries, all with a victory criterion; the build keeps three of
        // them.
        for (int i = 0; i < 5; i++)
        {
            var entry = ScriptableObject.CreateInstance<BulletinNewsEntry>();
            entry.gameResultCriteria = new List<GameResultsCriteria> { new QuestWonCriteria { isVictory = true } };
            supplier.genericFillerNewsList.newsEntries.Add(entry);
        }
        supplier.resultsBasedNewsEntryLists = new List<BulletinNewsEntryList>();
        bulletinObject.SetActive(true);

        PhotonNetwork.CurrentRoom.SetCustomProperties(new Hashtable { { "BNS", 1234 } });
        Engine.RunFrames(5);
        // A copy is taken so the later comparison is against this first build, not the live list.
        var built = new List<BulletinNewsEntry>(supplier.NewsEntries);
        // A new seed after the build leaves the seed at 1234 and the entries unchanged.
        PhotonNetwork.CurrentRoom.SetCustomProperties(new Hashtable { { "BNS", 99 } });
        Engine.RunFrames(5);

        Assert.Equal(1234, bulletin.seed);
        Assert.True(supplier.NewsAvailable);
        Assert.Equal(3, built.Count);
        Assert.Equal(built, supplier.NewsEntries);
    }

    [Fact]
    public void EndingABulletinVoiceLineReleasesItsEventInstance()
    {
        Engine.Reset();
        var voice = new GameObject("Voice").AddComponent<BulletinVoiceController>();
        var instance = FMODUnity.RuntimeManager.CreateInstance("event:/VO/News");
        voice._currentEventInstance = instance;

        // EndMessage releases the held instance, so the handle is no longer valid afterwards.
        voice.EndMessage();

        Assert.False(instance.isValid());
    }
}
