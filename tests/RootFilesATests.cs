/*
 * Checks four small pieces in turn. A ChangeResponsivePun writes an owner's switch values into a
 * PhotonStream, and a second instance reads those bytes back onto another board. A data table
 * registered under its DataTables path is what FontTable.Current and FontTable.Instance return. A
 * listed shoot pattern places each entry in the target's frame, and a GameSessionAsset keeps its
 * GUID through AsJObject and FromJObject. Each test calls Engine.Reset first. The sync test builds
 * two separate instances through MakeSync, so writer and reader share nothing but the written
 * bytes.
 */
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using Xunit;

/// <summary>
/// Root files A to L: small values synced over Photon, settings' starting values, data tables,
/// NPC shoot patterns and saved session assets.
/// </summary>
public class RootFilesATests
{
    /// <summary>
    /// A component whose public fields a ChangeResponsivePun syncs, as ship switches hold them.
    /// </summary>
    public class SwitchBoard : MonoBehaviour
    {
        public ChangeResponsiveBool IsOn = false;
        public ChangeResponsiveInt Level = 0;
    }

    /// <summary>
    /// Builds a sync for one board that lists IsOn, then Level. The stream holds the values in
    /// sequence, so the writer and the reader must list the same members in the same order. The
    /// object stays inactive while the PhotonView, the component and its list are set up. Unity
    /// therefore runs the component's Awake and OnEnable only once ChangeResponsives is in place.
    /// </summary>
    private static ChangeResponsivePun MakeSync(SwitchBoard board)
    {
        var go = new GameObject("Sync");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var sync = go.AddComponent<ChangeResponsivePun>();
        sync.ChangeResponsives = new[]
        {
            new ChangeResponsivePun.ChangeResponsiveWrapper { changeResponsive = new MemberReference<ChangeResponsiveBase> { Component = board, Member = nameof(SwitchBoard.IsOn) } },
            new ChangeResponsivePun.ChangeResponsiveWrapper { changeResponsive = new MemberReference<ChangeResponsiveBase> { Component = board, Member = nameof(SwitchBoard.Level) } },
        };
        go.SetActive(true);
        return sync;
    }

    [Fact]
    public void ChangeResponsivePunCarriesTheOwnersValuesToAnotherClient()
    {
        Engine.Reset();
        var ownerBoard = new GameObject("Owner").AddComponent<SwitchBoard>();
        var remoteBoard = new GameObject("Remote").AddComponent<SwitchBoard>();
        ownerBoard.IsOn.Set(true);
        ownerBoard.Level.Set(1234567);

        // The bytes the owner's sync writes go straight into a reading stream, which the remote
        // board's sync then consumes.
        var writing = new PhotonStream(true, null);
        MakeSync(ownerBoard).OnPhotonSerializeView(writing, default);
        var reading = new PhotonStream(false, writing.ToArray());
        MakeSync(remoteBoard).OnPhotonSerializeView(reading, default);

        Assert.True(remoteBoard.IsOn.Get());
        Assert.Equal(1234567, remoteBoard.Level.Get());
    }

    [Fact]
    public void ADataTableReadsTheTableFoundUnderDataTables()
    {
        Engine.Reset();
        var table = ScriptableObject.CreateInstance<FontTable>();
        table.mainFontDefaultMaterial = new Material(Shader.Find("TextMeshPro/Distance Field"));
        Resources.Register("DataTables/FontTable", table);
        // With Current cleared, the test expects the getter to fill it from the table registered
        // under DataTables/FontTable. Instance is expected to hand out that same table.
        FontTable.Current = null;

        Assert.Same(table, FontTable.Current);
        Assert.Same(table.mainFontDefaultMaterial, FontTable.Instance.mainFontDefaultMaterial);
        // Unregistering keeps this table from being found by later tests.
        Resources.Unregister("DataTables/FontTable");
    }

    [Fact]
    public void AListedShootPatternFiresEachEntryTurnedTowardTheTarget()
    {
        Engine.Reset();
        var pattern = new ListOfPositionsAndDirectionsToTargetShootPattern
        {
            positionsAndDirections = new System.Collections.Generic.List<ListOfPositionsAndDirectionsToTargetShootPattern.PositionAndDirection>
            {
                new ListOfPositionsAndDirectionsToTargetShootPattern.PositionAndDirection { Position = Vector3.zero, Direction = Vector3.forward },
                new ListOfPositionsAndDirectionsToTargetShootPattern.PositionAndDirection { Position = new Vector3(1, 0, 0), Direction = Vector3.forward },
            },
        };

        // The target is at (0,0,10) and the aim is along +x. The first entry sits at the origin,
        // so its shot starts on the target, and its forward direction turns to Vector3.right.
        var shots = pattern.GetShootDirections(new Vector3(0, 0, 10), Vector3.right);

        Assert.Equal(2, pattern.TotalProjectilesToShoot());
        Assert.Equal(2, shots.Count);
        Assert.True(Vector3.Distance(new Vector3(0, 0, 10), shots[0].Item1) < 0.001f);
        Assert.True(Vector3.Distance(Vector3.right, shots[0].Item2) < 0.001f);
        // The right-hand offset of the target frame turns to world -z when aiming along +x.
        Assert.True(Vector3.Distance(new Vector3(0, 0, 9), shots[1].Item1) < 0.001f);
    }

    [Fact]
    public void ASavedSessionAssetComesBackWithItsAsset()
    {
        Engine.Reset();
        var asset = new GameSessionAsset
        {
            AssetDescription = new GameObjectRef { guid = new GUIDUnion(123456789L) },
        };

        // The GUID built from 123456789L must come back equal after a round trip through the
        // JObject form.
        var json = asset.AsJObject();
        var restored = GameSessionAsset.FromJObject(json);

        Assert.Equal(asset.AssetDescription.GUID, restored.AssetDescription.GUID);
    }
}
