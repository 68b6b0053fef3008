/*
 * Mission objective that completes once the local player is in a chosen character state.
 * wantedState picks a branch in IsPlayerInState. Most branches test the type of the current
 * location reported by PlayerLocationAnalyzer. The others read flags on the playing character,
 * scan the station's clone tubes, or match carried objects against tagged carryables. Run and
 * CheckCompletionState both call that check and complete on true. StateMap links each state to a
 * condition string, and GetMarkerTargets points markers at clone tubes for the clone tube state.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using SYSALIN.Game.Player;
using SYSALIN.Game.Location;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class PlayerCharacterState : MissionBehaviour
    {
        /// <summary>
        /// Unity stores enum fields by their integer value, so inserting a member anywhere but the
        /// end shifts the meaning of saved wantedState values.
        /// </summary>
        [Serializable]
        public enum CharacterStateEnum
        {
            Dead,
            InGameMenu,
            UsingOrderWheel,
            Seated,
            SeatedFreeLook,
            SeatedThrusterBoost,
            InCloneTube,
            UsingTerminal,
            Teleporting,
            OxygenMaskOn,
            JetpackOn,
            InSpace,
            InGravityZone,
            Running,
            Inactive,
            CarryingObject,
            UsingPing
        }

        /// <summary>
        /// Holds one entry for each of the 17 states, so a lookup by any member succeeds; a new
        /// state needs a new entry here. InGravityZone maps to the car-and-mob-zone string, which
        /// matches the InCarMobZoneGameMode location that IsPlayerInState tests for it.
        /// </summary>
        public static readonly Dictionary<CharacterStateEnum, string> StateMap = new Dictionary<CharacterStateEnum, string>
        {
            {CharacterStateEnum.Dead,                   Constants.ConditionString.kPlayerIsDead},
            {CharacterStateEnum.InGameMenu,             Constants.ConditionString.kPlayerIsInGameMenu},
            {CharacterStateEnum.UsingOrderWheel,        Constants.ConditionString.kPlayerIsUsingOrderWheel},
            {CharacterStateEnum.Seated,                 Constants.ConditionString.kPlayerIsSeated},
            {CharacterStateEnum.SeatedFreeLook,         Constants.ConditionString.kPlayerIsInFreeLook},
            {CharacterStateEnum.SeatedThrusterBoost,    Constants.ConditionString.kPlayerIsInSeatedThrusterBoost},
            {CharacterStateEnum.InCloneTube,            Constants.ConditionString.kPlayerIsInCloneTube},
            {CharacterStateEnum.UsingTerminal,          Constants.ConditionString.kPlayerIsUsingTerminal},
            {CharacterStateEnum.Teleporting,            Constants.ConditionString.kPlayerIsTeleporting},
            {CharacterStateEnum.OxygenMaskOn,           Constants.ConditionString.kPlayerOxygenMaskIsOn},
            {CharacterStateEnum.JetpackOn,              Constants.ConditionString.kPlayerJetpackIsOn},
            {CharacterStateEnum.InSpace,                Constants.ConditionString.kPlayerIsInSpace},
            {CharacterStateEnum.InGravityZone,          Constants.ConditionString.kPlayerInCarAndMobZone},
            {CharacterStateEnum.CarryingObject,         Constants.ConditionString.kPlayerCarryingObject},
            {CharacterStateEnum.Running,                Constants.ConditionString.kPlayerIsRunning},
            {CharacterStateEnum.Inactive,               Constants.ConditionString.kPlayerIsInactive},
            {CharacterStateEnum.UsingPing,               Constants.ConditionString.kPlayerIsUsingPing},
        };


        /// <summary>
        /// Selects which branch of IsPlayerInState decides completion.
        /// </summary>
        [SerializeField]
        public CharacterStateEnum wantedState;

        [BoolToggleButtons("State is True", "State is False")]
        [SerializeField]
        public bool stateIsTrue;

        /// <summary>
        /// Reuses the server's player-location update interval rather than a value of its own.
        /// </summary>
        public override float UpdateInterval
        {
            get { return ConstantsServer.UpdatePlayerLocationIntervalSeconds; }
        }

        /// <summary>
        /// Checks once at start, so a state that already holds completes right away.
        /// </summary>
        public override void Run()
        {
            CheckCompletionState();
        }

        public override void CheckCompletionState()
        {
            if (IsPlayerInState())
            {
                Complete();
            }
        }

        /// <summary>
        /// Returns true when the player matches wantedState. States with no case here, such as
        /// SeatedFreeLook and UsingPing, fall through to the final false. So do the loop branches
        /// when they find no match.
        /// </summary>
        public bool IsPlayerInState()
        {
            switch (wantedState)
            {
                case CharacterStateEnum.Dead:
                    return Location.PlayerLocationAnalyzer.Instance.CurrentLocation is DeadGameMode;

                case CharacterStateEnum.InGameMenu:
                    return Location.PlayerLocationAnalyzer.Instance.CurrentLocation is GameMenuGameMode; 

                case CharacterStateEnum.UsingOrderWheel:
                    return Location.PlayerLocationAnalyzer.Instance.CurrentLocation is OrderWheelGameMode; 


                case CharacterStateEnum.Seated:
                    // Seated needs both the ship control location and the character actually
                    // piloting; the location alone is not enough.
                    return Location.PlayerLocationAnalyzer.Instance.CurrentLocation is ShipControlGameMode
                           && Game.Player.Player.Instance.PlayingCharacter.IsPiloting;


                case CharacterStateEnum.SeatedThrusterBoost:
                    // Same test as Seated, plus an engaged thruster boost.
                    return Location.PlayerLocationAnalyzer.Instance.CurrentLocation is ShipControlGameMode
                           && Game.Player.Player.Instance.PlayingCharacter.IsPiloting
                           && Game.Player.Player.Instance.IsThrusterBoostEngaged;

                
                case CharacterStateEnum.InCloneTube:
                  
                    // Walks every clone tube in every clone tube module of the current platform,
                    // read as a CsStation. It returns true on the first tube whose active
                    // character is the playing character.
                    var cloneTubeModules = (CsManager.GetSpacePlatform() as CsStation).GetCellModulesByType<CloneTubeModule>();

                    foreach (var cloneTubeModule in cloneTubeModules)
                    {
                        foreach (var cloneTube in cloneTubeModule.CloneTubes)
                        {
                            if (cloneTube.ActiveCharacterOnPlatform == Game.Player.Player.Instance.PlayingCharacter)
                                return true;
                        }
                    }

                    break;

                case CharacterStateEnum.UsingTerminal:
                    return Game.Player.Player.Instance.PlayingCharacter.IsLookingAtTerminal;
                
                // Teleporting, OxygenMaskOn and JetpackOn share the InSpace check, so each of them
                // is met whenever the location is InSpaceGameMode.
                case CharacterStateEnum.Teleporting:
                case CharacterStateEnum.OxygenMaskOn:
                case CharacterStateEnum.JetpackOn:
                case CharacterStateEnum.InSpace:
                    return Location.PlayerLocationAnalyzer.Instance.CurrentLocation is InSpaceGameMode;

                case CharacterStateEnum.InGravityZone:
                    return Location.PlayerLocationAnalyzer.Instance.CurrentLocation is InCarMobZoneGameMode;

                case CharacterStateEnum.Running:
                    return Location.PlayerLocationAnalyzer.Instance.CurrentLocation is IsRunningGameMode;

                case CharacterStateEnum.Inactive:
                    return Location.PlayerLocationAnalyzer.Instance.CurrentLocation is InactiveGameMode;
                
                case CharacterStateEnum.CarryingObject:
                    // True when any CarryObjectLogic component on the character targets an object
                    // that is also in the TargetableCarryableObject tag list. A target that is not
                    // a CarryableObject becomes null through the as-cast before the lookup.
                    var listOfCarryableObjects = GameObjectBehaviour.GameObjectsWithTag<Gameplay.Tags.TargetableCarryableObject>();
                    var carryingComponents = Game.Player.Player.Instance.PlayingCharacter.GetComponents<CarryObjectLogic>();
                    foreach (var carryingComponent in carryingComponents)
                    {
                        if (listOfCarryableObjects.Contains(carryingComponent._targetable as CarryableObject))
                            return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Yields markers only for InCloneTube, one per clone tube on the station; every other
        /// state yields an empty sequence.
        /// </summary>
        public override IEnumerable<Transform> GetMarkerTargets()
        {
            switch (wantedState)
            {
                case CharacterStateEnum.InCloneTube:
                    var cloneTubeModules = (CsManager.GetSpacePlatform() as CsStation).GetCellModulesByType<CloneTubeModule>();
                    foreach (var cloneTubeModule in cloneTubeModules)
                    {
                        foreach (var cloneTube in cloneTubeModule.CloneTubes)
                        {
                            yield return cloneTube.transform;
                        }
                    }
                    break;
            }
        }
    }
}
