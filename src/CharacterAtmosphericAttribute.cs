/*
 * Base for character attributes driven by the surrounding atmosphere. Awake looks up the attribute
 * named by the subclass and the child atmosphere tracker. While enabled, a repeating scheduled
 * event refreshes the tracker and then calls OnUpdateAttribute, which subclasses override. The
 * repeat event is dropped on disable, or when the game state machine enters the end-session state.
 */
using System;
using SYSALIN.Game.Player;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Network;
using SYSALIN.Ship.Object;
using Gameplay.Atmosphere;
using Opsive.Shared.Events;
using Opsive.Shared.StateSystem;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Traits;
using Opsive.UltimateCharacterController.Utility;
using UnityEngine;

public abstract partial class CharacterAtmosphericAttribute : StateBehavior
{

    public AttributeManager AttributeManager;
    public Opsive.UltimateCharacterController.Traits.Attribute CharacterAttribute;
    public CharacterAtmosphericDataTracker AtmosphereTracker;

    public RepeatEventScheduler.RepeatEventHandle _updaterHandle;
    public ILifeform CharacterLifeform;
    
    [SerializeField]
    public float EnvironmentAttributeUpdateInterval = 0f;
    public abstract string AtmosphericAttributeName { get; }

    public override void Awake()
    {
        AttributeManager = GetComponent<AttributeManager>();
        // AtmosphericAttributeName is read here, so an overriding property must not depend on
        // state set later in the subclass's Awake.
        CharacterAttribute = AttributeManager.GetAttribute(AtmosphericAttributeName);
        AtmosphereTracker = GetComponentInChildren<CharacterAtmosphericDataTracker>();
        // Cleared so that the tracker's first update resolves the room from scratch through the
        // room controller.
        AtmosphereTracker.Room = null;
        
        // The attribute manager takes the locomotion's event dispatcher only when the player has a
        // UCC locomotion; otherwise its dispatcher is left as it is.
        if(GetComponent<Player>().TryGetUcc(out UltimateCharacterLocomotion characterLocomotion))
        {
            AttributeManager.EventDispatcher = characterLocomotion.EventDispatcher;
        }

        CharacterLifeform = AttributeManager.GetComponent<ILifeform>();
    }

    public void OnEnable()
    {
        if (GameStateMachine.Current != null) GameStateMachine.Current.OnStateChanged += OnGameStateChanged;
        // The tracker is refreshed before OnUpdateAttribute, so the override reads the current
        // AtmosphereData.
        _updaterHandle = RepeatEventScheduler.Instance.AddRepeatEvent(() =>
        {
            AtmosphereTracker.UpdateData();
            OnUpdateAttribute();
        }, EnvironmentAttributeUpdateInterval);
    }

    public void OnDisable()
    {
        if (GameStateMachine.Current != null) GameStateMachine.Current.OnStateChanged -= OnGameStateChanged;
        UnsubscribeHandle();
    }

    public void OnGameStateChanged(IState oldstate, IState newstate)
    {
        if (newstate is SYSALIN.GameLoopStateMachine.GameStates.GSEndSession)
        {
            UnsubscribeHandle();
        }
    }

    /// <summary>
    /// Nulling the handle makes later calls from OnDisable and the end-session handler do nothing.
    /// </summary>
    public void UnsubscribeHandle()
    {
        if (_updaterHandle != null)
        {
            _updaterHandle.Unsubscribe();
            _updaterHandle = null;
        }
    }

    public virtual void OnUpdateAttribute() { }
}
