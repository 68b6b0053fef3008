using ResourceAssets;
using SYSALIN.Profile;
using UI.Ping;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// The ping menu (job 21) from its start: it finds the scanning modules of the player's ship.
/// </summary>
[Collection("Engine")]
public class InvitePingTests
{
    /// <summary>
    /// Job 21: the ping menu starts while the player is signed in but has no ship yet; once the
    /// player's ship spawns with a scanning module, the menu finds it, and what the module's scan
    /// finds is grouped under the ping definition of its kind.
    /// </summary>
    [Fact]
    public void ThePingMenuFindsTheShipsScanningModuleAndGroupsWhatItFinds()
    {
        Engine.Reset();
        PlayFabPlayerManager.Login(true);
        var place = Definition("PING-PLACE");
        var layered = Definition("PING-LAYERED");
        var owned = Definition("PING-OWNED");
        var menuObject = new GameObject("PingMenu");
        menuObject.SetActive(false);
        var menu = menuObject.AddComponent<PingMenu>();
        menu.steer = InputActionReference.Create(new InputAction("Steer"));
        menu.Pings = new[] { Ref(place), Ref(layered), Ref(owned) };
        menuObject.SetActive(true);
        Engine.RunFrames(3);

        var shipObject = new GameObject("PlayerShip");
        shipObject.SetActive(false);
        var controller = shipObject.AddComponent<SpaceshipModuleController>();
        shipObject.AddComponent<PlayerSpaceship>().SpaceshipModuleController = controller;
        var scannerObject = new GameObject("Scanner");
        scannerObject.transform.SetParent(shipObject.transform);
        var flag = scannerObject.AddComponent<DOTweenCenterFlag>();
        var scanner = scannerObject.AddComponent<ScanningModule>();
        shipObject.SetActive(true);
        Engine.RunFrames(3);

        Assert.False(flag.enabled);
        var wreck = new GameObject("Wreck");
        scanner.Ping(new[]
        {
            new PingData { WorldPosition = new Vector3(1f, 2f, 3f) },
            new PingData { GameObject = wreck, IsOwnershipPing = true },
        });
        Assert.Equal(1, menu.targets[place].Count);
        Assert.Equal<object>(new Vector3(1f, 2f, 3f), menu.targets[place].gameObjects[0]);
        Assert.Equal(1, menu.targets[owned].Count);
        Assert.Same(wreck, menu.targets[owned].gameObjects[0]);
        Assert.False(menu.targets.ContainsKey(layered));
    }

    static PingDefinition Definition(string name)
    {
        var definition = ScriptableObject.CreateInstance<PingDefinition>();
        definition.name = name;
        PingDefinitionContainer.Instance.TryRegisterAsset(definition);
        return definition;
    }

    static PingDefinitionRef Ref(PingDefinition definition) => new PingDefinitionRef { guid = GUIDUnion.Parse(definition.name) };
}
