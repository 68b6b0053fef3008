/*
 * Ability for a character seated in a takeover chair. On start it turns off the character's IK
 * target and routes the in-space input map to the item user. It also listens for a change of grid
 * cell, the chair being freed, the item user being destroyed or disabled, and its own destruction;
 * any of these force-stops the ability. Stopping undoes this: input off, chair released, listeners
 * dropped, IK restored, and OnChairChanged reports null. Over the network the seat is sent as a
 * module index and a platform id, and receivers interact with that module themselves.
 */
using System;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Network;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Character.Abilities.Items;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Objects;
using Opsive.UltimateCharacterController.Physics;
using UnityEngine.InputSystem;
using SYSALIN.Ship.Modules;

public partial class SittingInChair : Ability, IRequiresActivationSource, ISyncAbility, IInputActionMapRequest, IExtendedStartSyncAbility
{
  public TakeoverChair chair = null;
  public Player player;
  public CellModule sittingInModule;
  public bool chairDestroyed = false;
  public bool leaveActionStarted = false;
  public AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
  public object[] startData;
  /// <summary>
  /// Assigning any activator that is not a TakeoverChair leaves chair null, so AbilityStarted then
  /// logs and returns.
  /// </summary>
  public IAbilityActivator AbilityActivator { get => chair; set => chair = value as TakeoverChair; }

  public override bool IsConcurrent => true;

  public TakeoverChair Chair => chair;

  public InputActionReferences InputActionReferences => InputActionReferenceCache.GetReference<InSpaceControlsInputActionMap>();

  public object[] StartData { get => startData; set => startData = value; }

  public Action<TakeoverChair> OnChairChanged;

  public override void Awake()
  {
    base.Awake();
    player = GetComponent<Player>();
  }

  public override void OnDestroy()
  {
    // Published first so listeners bound to OnDestroyed force-stop the ability while the chair and
    // input are still set.
    OnDestroyed.Publish();
    if (leaveActionStarted)
    {
      LeaveChairStarted(new InputAction.CallbackContext());
    }
    if (chair != null)
    {
      // Input is only unhooked and the chair cleared when this character is still its assigned
      // occupant.
      if (chair.assignedCharacter == m_ItemUser.gameObject)
      {
        DisableInput();
        chair.assignedCharacter = null;
      }
    }
    if (_listeners != null)
    {
      _listeners.UnsubscribeChildren();
      _listeners = null;
    }
    if (m_ItemUser != null)
    {
      if (m_ItemUser.TryGetComponent(out CharacterIKUCC ikCCC))
      {
        ikCCC.IKTarget.gameObject.SetActive(true);
        ikCCC.EnableIK(true);
        ikCCC.SyncCharacterFeetTarget();
      }
    }
    base.OnDestroy();
  }


  public override void AbilityStarted()
  {

    base.AbilityStarted();
    // base.AbilityStarted has already run at this point, so the ability stays active with no
    // chair.
    if (chair == null)
    {
      Debug.LogError("No chair set for this ability");
      return;
    }

    if (m_ItemUser.TryGetComponent(out CharacterIKUCC ikCC))
    {
      ikCC.IKTarget.gameObject.SetActive(false);
      ikCC.EnableIK(false);
    }

    sittingInModule = chair.GetComponent<CellModule>();
    
    
    // Added on every start; _listeners removes it again when the ability stops.
    Action<PlayerGridPosition> onPositionChanged = position =>
    {
      // Moving to any platform, row or column other than the chair module's cell force-stops the
      // ability.
      if (sittingInModule.OccupiedSpacePlatform.SpacePlatformId != position.RoomPoint.SpacePlatformId || sittingInModule.shipPointRow != position.RoomPoint.X || sittingInModule.shipPointCol != position.RoomPoint.Y)
      {
        ForceStopAbility(true);
      }
    };
    player.OnPlayerPositionChanged += onPositionChanged;
    // Registered with _listeners so UnsubscribeChildren in AbilityStopped removes the handler;
    // otherwise a new handler would be added on every start.
    _listeners.Add(() => player.OnPlayerPositionChanged -= onPositionChanged);
    
    _listeners.Listen(OnDestroyed, builder => builder
    .WithEnableCheck(() => chair != null)
    .WithOptions(option => option.Persist())
    .WithAction(() =>
    {
      ForceStopAbility(true);
    }));

    _listeners.Listen(chair.OnChairFreedEvent, builder => builder.WithEnableCheck(() => chair != null).WithOptions(option => option.Persist()).WithAction(OnChairFreed));
    _listeners.Listen(m_ItemUser.OnDestroyed, builder => builder
    .WithEnableCheck(() => chair != null)
    .WithAction(() =>
    {
      // The chairbase will Unset the user so we don't need to do it here
      ForceStopAbility(true);
    }));
    _listeners.Listen(m_ItemUser.OnDisabled, builder => builder.WithEnableCheck(() => chair != null).WithAction(() =>
    {
      ForceStopAbility(true);
    }));

    // Added here and removed by DisableInput when the ability stops, or on destroy while seated.
    EnableInput();

    OnChairChanged?.Invoke(chair);

  }

  public void OnChairFreed(ChairBase chair)
  {
    ForceStopAbility(true);
  }

  public override void AbilityStopped(bool force)
  {
    if (chair != null)
    {
      // Input is removed before UnsetUser, and chair is nulled afterwards, so the chair-based
      // enable checks on the listeners turn false.
      DisableInput();
      chair.UnsetUser(m_ItemUser, gameObject);
      chair = null;
    }

    if (_listeners != null)
    {
      _listeners.UnsubscribeChildren();
    }

    if (m_ItemUser.TryGetComponent(out CharacterIKUCC ikCCC))
    {
      ikCCC.IKTarget.gameObject.SetActive(true);
      ikCCC.EnableIK(true);
      ikCCC.SyncCharacterFeetTarget();
    }
    OnChairChanged?.Invoke(null);
  }

  public override bool CanStartAbility()
  {
    return base.CanStartAbility();
  }


  public override bool CanStopAbility(bool force)
  {
    return base.CanStopAbility(force);
  }



  #region InputCallbacks



  public void LeaveChair(InputAction.CallbackContext obj)
  {
    ForceStopAbility(true);
  }

  public void LeaveChairController(InputAction.CallbackContext obj)
  {
    ForceStopAbility(true);
  }
  public void EnableInput()
  {
    // EnableInput and DisableInput must stay paired, because a second EnableInput would deliver
    // each action to the item user twice.
    InputActionReferences.actionMap.actionTriggered += m_ItemUser.OnInput;
  }

  public void DisableInput()
  {
    InputActionReferences.actionMap.actionTriggered -= m_ItemUser.OnInput;
  }

  public void LeaveChairStarted(InputAction.CallbackContext obj)
  {
    leaveActionStarted = true;
  }

  public void LeaveChairCancelled(InputAction.CallbackContext obj)
  {

  }

  public void LeaveChairStartedController(InputAction.CallbackContext obj)
  {
    leaveActionStarted = true;
  }

  public void LeaveChairCancelledController(InputAction.CallbackContext obj)
  {

  }

  #endregion

  #region Syncing

  public void WriteData(PhotonStream stream)
  {
    // Sends two values per serialize, and ReadData takes them in the same order.
    stream.SendNext(sittingInModule.transform.GetSiblingIndex());
    stream.SendNext(sittingInModule.Node.SpacePlatform.SpacePlatformId);
  }

  public void ReadData(PhotonStream stream)
  {
    var moduleIndex = (int)stream.ReceiveNext();
    var spPId = (int)stream.ReceiveNext();
    var getPlatformResult = DataManager.Instance.GetSpacePlatformById(spPId);
    if (getPlatformResult.IsSuccess)
    {
      var grid = getPlatformResult.Value.Grid;
      if (grid == null || moduleIndex < 0)
      {
        return;
      }
      // Decodes the index row by row with three columns: index 7 gives row 2, column 1.
      var row = moduleIndex / 3;
      var col = moduleIndex % 3;
      if (row >= grid.GetLength(0) || col >= grid.GetLength(1))
      {
        return;
      }
      var cell = grid[row, col];
      if (cell == null)
      {
        return;
      }
      var iResult = cell.GetComponent<InteractableModule>();
      if (iResult != null)
      {
        // The remote copy seats itself by interacting with the module this gameObject is found at.
        iResult.OnInteracted(gameObject);
      }
    }
    
  }

  /// <summary>
  /// Always true, so the seat is sent on every serialize while the ability is active.
  /// </summary>
  public bool ShouldWrite => true;

  public void RemoteUpdate()
  {
    
  }

  public void RemoteFixedUpdate()
  {
    
  }

  bool ISyncAbility.IsActive => IsActive;

  #endregion
}
