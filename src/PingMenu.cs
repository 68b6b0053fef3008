using SYSALIN.Input;
using ResourceAssets;
using System.Collections.Generic;
using UI;
using UI.Core.Audio;
using UI.Ping;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;

/// <summary>
/// Radial ping menu. It collects ping data from the player's scanning modules and groups targets by
/// ping definition.
/// </summary>
public class PingMenu : MonoBehaviour, SYSALIN.Input.IInputActionMapRequest, IWheelMenu
{
    public VisualTreeAsset PingPrefab;
    public PingDefinitionRef[] Pings;
    public UIAudioProvider UIAudio;

    public UIDocument Doc;

    public RadialSelectionMenuVE radialMenu;

    [SerializeField] public InputActionReference steer;

    public Dictionary<PingDefinition, PingComponent.PingTargetInfo> targets = new();

    public List<PingDefinition> pingDefs = new();

    public void Awake()
    {
        steer.action.performed += OnSteeringPerformed;
    }

    public System.Collections.IEnumerator Start()
    {
        // Yield until we have the scanning module set up - this would only fail if we don't have UIGameWatcher in the scene, which... we should.
        while (GameSettings.LoggedInPlayer?.PlayerSpaceship == null)
            yield return null;

        // Runs only once the logged-in player's spaceship exists, since the loop above waits every
        // frame with no timeout.
        var playerModuleController = GameSettings.LoggedInPlayer.PlayerSpaceship.SpaceshipModuleController;
        if (playerModuleController == null)
            yield break;

        var numPingersFound = 0;
        foreach (var moduleAction in playerModuleController.ModuleActions)
        {
            var scanningModule = moduleAction.Module as ScanningModule;
            if (scanningModule != null)
            {
                scanningModule.PingActivated += PingsGatheredData;
                numPingersFound++;
                if (scanningModule.gameObject.TryGetComponent<DOTweenCenterFlag>(out var dotWeenBehaviour) && dotWeenBehaviour != null)
                    dotWeenBehaviour.enabled = false; //dont want this to be shown

                Debug.Log($"Ping Module found: {moduleAction.Module.gameObject.name}");
                // One scanning module is subscribed per frame.
                yield return null; // Yield once per frame so it gets available a bit later.
            }
        }

        if (numPingersFound <= 0)
        {
            Debug.LogError("No ping modules found!");
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
        radialMenu.Activate(true);
    }

    public void Close(out object selection)
    {
        radialMenu.Close();
        foreach (var pd in pingDefs) //this makes it so all hover effects and such gets hidden as other modules doesnt use a lifetime etc yet.
            Destroy(pd.PingComponent.gameObject);
        pingDefs.Clear();
        //Pings gets recreated each time 
        radialMenu.ve.hierarchy.parent.RemoveFromHierarchy();
        selection = null;
    }

    private void PingsGatheredData(PingData[] pings)
    {
        foreach (PingData pingTarget in pings)
        {
            PingDefinition pingType = GetType(pingTarget);

            // A bucket is reset when absent or empty, so hasCreationTime is re-read from the
            // definition each time it starts fresh.
            if (targets.ContainsKey(pingType) == false || targets[pingType].Count == 0)
            {
                targets[pingType] = new PingComponent.PingTargetInfo();
                targets[pingType].hasCreationTime = pingType.TargetCreationTime;
            }


            targets[pingType].Count++;
            targets[pingType].Type = pingType;

            if (targets[pingType].hasCreationTime)
            {
                targets[pingType].created.Add((pingTarget.GameObject, pingTarget.Created));
            }
            else
            {
                // Without a game object, the world position is stored in the same list.
                targets[pingType].gameObjects.Add(pingTarget.GameObject==null? pingTarget.WorldPosition : pingTarget.GameObject);
            }
        }
    }

    private PingDefinition GetType(PingData pingTarget)
    {
        // Index into Pings: 0 for non-ownership pings, 1 for ownership pings on an object in layer
        // 21, otherwise 2. Pings needs at least three entries.
        int selectedType = 2;
        if (pingTarget.IsOwnershipPing == false)
        {
            selectedType = 0;
        }
        else if (pingTarget.GameObject && pingTarget.GameObject.layer==21)
        {
            selectedType = 1;
        }

        return Pings[selectedType].GetResourceAsset<PingDefinition>();
    }

    void IInputActionMapRequest.EnabledInputActionMaps()
    {
        InputControlsManager.EnableInputActionMaps(ECustomInputActionMap.PlayerWheelMenu, this);
    }

    private void OnSteeringPerformed(InputAction.CallbackContext context)
    {
        radialMenu.Steer(context.ReadValue<Vector2>());
    }
}
