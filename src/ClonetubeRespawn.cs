/*
 * A manually started character ability that chooses a clone tube to respawn from and tells that
 * tube its owner has respawned. After the respawn event, PlaceCharacterInCloneTube clears the
 * choice, subscribes SetTargetCloneTube to the clone tube sensor and scans all clone tubes for the
 * first usable one, then calls ActivationKey. The tube is signalled through queued actions from
 * AbilityStarted or RespawnPressed, and each of these does nothing when no tube is chosen.
 */
using SYSALIN.Client.Player;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Network;
using FMODUnity;
using Opsive.Shared.Networking;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine;
using UnityEngine.InputSystem;

[DefaultStartType(Ability.AbilityStartType.Manual)]
[DefaultStopType(Ability.AbilityStopType.Manual)]
[DefaultInputName("ClonetubeRespawn")]
public class ClonetubeRespawn : Ability, IInputActionMapRequest
{
  public CustomPunRespawnMonitor _respawnMonitor;
  public INetworkInfo _networkInfo;
  public CloneTube _respawnClonetube;
  public LocalPlayer localPlayer;

  [SerializeField]
  public InputActionReference respawnAction;
  public AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

  public override void Initialize(GameObject gameObject)
  {
    base.Initialize(gameObject);

    _respawnMonitor ??= Character.GetComponentInChildren<CustomPunRespawnMonitor>();
    _networkInfo ??= Character.GetComponentInChildren<INetworkInfo>();

    _listeners.AddListenerSafe(new GameEventListener<PlayerCharacterRespawnedEvent>(this, PlaceCharacterInCloneTube));
  }

  public override bool CanStayActivatedOnDeath => true;

  public void SetTargetCloneTube(CloneTube cloneTube)
  {
    // A tube qualifies only when the local player owns it and it is in its open-available state.
    // Any other tube clears the choice, so each call overwrites the previous result.
    if (cloneTube.OwnerPlayerID == localPlayer.ID.UserId && cloneTube.CurrentState == cloneTube.StateOpenAvailable)
    {
      _respawnClonetube = cloneTube;
      transform.GetChild(0).GetChild(1).localEulerAngles = Vector3.up * 135;
      return;
    }

    _respawnClonetube = null;
    transform.GetChild(0).GetChild(1).localEulerAngles = Vector3.zero;
  }

  public override void Awake()
  {
    // The ability needs to be able to execute in Start in case it is listening for a start type of Awake.
    enableCanStartAbilityCheck = false;
    base.Awake();
  }

  public override void OnDestroy()
  {
    _listeners.UnsubscribeAll();
    if (respawnAction != null)
    {
      respawnAction.action.canceled -= RespawnPressed;
    }
  }

  public void RespawnPressed(InputAction.CallbackContext obj)
  {
    actionQueue.TryEnqueue(0, _ =>
    {
      if (_respawnClonetube == null)
      {
        return;
      }
      SoundSource.PlayOneShot("event:/Sound/SFX/core/player/clonepod_healme", 1, 0, 0, Character.transform.position);

      _respawnClonetube.OwnerPlayerRespawned();
    });
  }

  public override bool CanStartAbility()
  {
    if (_respawnClonetube == null)
    {
      return false;
    }

    return IsActive;
  }

  public override void AbilityStarted()
  {
    base.AbilityStarted();

    actionQueue.TryEnqueue(0, _ =>
    {
      if (_respawnClonetube == null)
      {
        return;
      }

      SoundSource.PlayOneShot("event:/Sound/SFX/core/player/clonepod_healme", 1f, 0, 0, Character.transform.position);

      _respawnClonetube.OwnerPlayerRespawned();
    }, true);
  }

  public void PlaceCharacterInCloneTube()
  {
    _respawnClonetube = null;

    RaySensor rayLine = LocalPlayer.Instance.Sensors.cloneTubeSensor;

    rayLine.OnMinEntry.AddListener(SetTargetCloneTube);
    AllCloneTubeData allCloneTubeData = AllCloneTubeData.Instance;
    int cloneTubeCount = allCloneTubeData.CloneTubes.Count;
    // The loop stops at the first qualifying tube, because checking a later non-qualifying tube
    // would reset _respawnClonetube to null.
    for (int i = 0; i < cloneTubeCount; i++)
    {
      CloneTube cloneTube = allCloneTubeData.CloneTubes[i];
      SetTargetCloneTube(cloneTube);
      if (_respawnClonetube != null)
      {
        break;
      }
    }

    ActivationKey();
  }
}
