/*
 * Ability that starts on its own and runs beside other abilities, waiting for the connect key.
 * When the key is performed for a living character, it first stops itself if the local player
 * holds the helm as a non-infantry operator. Then, while no activator command is in progress or
 * active, it joins and switches to the friend group's voice channel and writes a chat message.
 * When a command is active instead, it asks the locomotion to start this ability. The key handler
 * and a character-select listener that stops the ability are bound in Start and removed in
 * OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Network;
using SYSALIN.Space.SpaceObjects;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Objects.ItemAbilities;
using Opsive.UltimateCharacterController.Traits.Damage;
using UnityEngine;
using UnityEngine.InputSystem;

[DefaultStartType(Ability.AbilityStartType.Automatic)][DefaultStopType(Ability.AbilityStopType.Manual)]
    public partial class ConnectWithFriends : Ability, IInputActionMapRequest {


        [SerializeField] public InputActionReference _connectAction;
        public AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        public LocalPlayer localPlayer;
        

        public override bool IsConcurrent => true;
        public override bool SyncAbilityState => true;
        
        public override void Awake()
        {
            base.Awake();
            localPlayer = (LocalPlayer)CgGame.Player;
        }

        public override void Start()
        {
            base.Start();
            _connectAction.action.performed += Performed;
            _listeners.Register(CgServer.InCharacterSelect,
                () => m_CharacterLocomotion.TryStopAbility(this));
            
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _connectAction.action.performed -= Performed;
            _listeners.Dispose();
            
        }
        
        
        public void Performed(InputAction.CallbackContext key)
        {
            if (!m_Character.IsAlive())
                return;

            var helm = !localPlayer.AttachedSpacecraft.helmOperators.IsInfantry && localPlayer.AttachedSpacecraft.helmOperators.Me;
            // Stopping here does not end the handler: a pilot still reaches the voice-channel
            // branch below.
            if (helm)
            {
                m_CharacterLocomotion.TryStopAbility(this);
                
            }
            if (MainAbilityActivator.isInProgress)
                return;
            
            if (!MainAbilityActivator.AreAnyCommandsActive)
            {
                // Without a friend group there is no channel to join, so only a chat notice is
                // shown.
                if (!FriendChannel.instance.GetGroup(out var group))
                {
                    AddGlobalChatMessage($"Not Connected to Friends.....");
                    return;
                }
                
                SessionCache cache = (SessionCache)PlayFabCachedSessionManager.instance.GetCache(PlayFabCachedSessionManager.AStarDataType.Session);
                // The list is seeded with a null entry, so the filter accepts a null user as well
                // as every PlayFab ID in the session cache; with players A and B the filter passes
                // null, A and B.
                List<string> users = new List<String>() { null };
                users.AddRange(cache.players.Select(p => p.PlayFabID));
                VivoxChannelManager.instance.JoinAndSwitch(group, user =>users.Contains(user));
                AddGlobalChatMessage($"Connected to {group.DisplayName}");
                return;
            }
            // Reached only while some activator command is active, so the key starts the ability
            // instead of joining voice.
            m_CharacterLocomotion.TryStartAbility(this);
        }
    }
