/*
 * Casts the current phase's abilities one at a time in list order and ends after the last one
 * unless SequentialLoop is set. sequentialUseAbilityIndex is a position in the cached index list,
 * where -1 means nothing has been cast yet. Whenever the cache is rebuilt (on activation, or when
 * there is no target or the phase has changed), ActivateRandomization(false) is also called on
 * each listed activatable module.
 */
using System;
using Code;
using Code.Utilities.Attributes;
using SYSALIN.Client.Utils;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Gameplay.Ship;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.NPC.AI {
	[Serializable]
    public class CastAbilitiesSequentiallyPhaseDrivenBeh : CastAbilitiesPhaseDrivenBeh {
        
        [Code.Utilities.Attributes.BoolToggleButtons("Loops after all abilities are used", "Ends when all abilities are used")]
        public bool SequentialLoop;
        public int sequentialUseAbilityIndex = -1;

        public override void Tick() {

            if (AI.CurrentTargetObject == null || LastCachedPhaseIndex != PhaseData.CurrentPhase) {
                CacheCurrentPhaseAbilities();
                // A shorter new list could leave the position out of range, so it resets to -1 and
                // the next advance starts at 0.
                if (sequentialUseAbilityIndex >= CurrentPhaseAbilitiesIndices.Count) {
                    sequentialUseAbilityIndex = -1;
                }
                foreach (var index in CurrentPhaseAbilitiesIndices) {
                    var module = AI.npcShip.ModuleBridge.Modules[index];
                    if (module is IActivatable activatable) {
                        activatable.ActivateRandomization(false);
                    }
                }
            }

            if (AI.CurrentTargetObject == null) {
                return;
            }

            bool useNextAbility = false;
            if (CurrentPhaseAbilitiesIndices.Count > 0) {
                // For example, with three abilities, -1 advances to 0 and the first ability is
                // cast. Once it is inactive and ready again, the position moves to 1, then 2, then
                // wraps to 0.
                if (sequentialUseAbilityIndex == -1) {
                    useNextAbility = true;
                } else {
                    var module = AI.npcShip.ModuleBridge.Modules[CurrentPhaseAbilitiesIndices[sequentialUseAbilityIndex]];
                    if (module is IActivatable activatableModule) {
                        if (!activatableModule.IsAbilityActive && activatableModule.IsReady) {
                            useNextAbility = true;
                        }
                    }
                }
            }

            if (useNextAbility) {
                sequentialUseAbilityIndex++;
                if (sequentialUseAbilityIndex >= CurrentPhaseAbilitiesIndices.Count) {
                    sequentialUseAbilityIndex = 0;
                }
            }

            // The ability at the new position is cast only if it is itself inactive and ready;
            // otherwise it waits for a later tick.
            if (CurrentPhaseAbilitiesIndices.Count > 0) {
                var module = AI.npcShip.ModuleBridge.Modules[CurrentPhaseAbilitiesIndices[sequentialUseAbilityIndex]];
                if (module is IActivatable activatableModule) {
                    if (!activatableModule.IsAbilityActive && activatableModule.IsReady) {
                        activatableModule.ActivateAbility(AI.CurrentTargetObject.gameObject);
                    }
                }
            }
        }
        
        public override bool IsCompleted() {
            // With three abilities, this is true once the position reaches 2, whether or not that
            // cast has finished. With an empty list and a position of -1 it is true at once, since
            // -1 + 1 equals 0.
            return !SequentialLoop && sequentialUseAbilityIndex + 1 == CurrentPhaseAbilitiesIndices.Count;
        }

        public override bool TryActivateBehaviour(BaseCommand command) {
            if (base.TryActivateBehaviour(command)) {
                CacheCurrentPhaseAbilities();
                // The index starts at -1, so the first tick advances to index 0 and casts the
                // first ability.
                sequentialUseAbilityIndex = -1;
                // for NPCs not at start point
                foreach (var index in CurrentPhaseAbilitiesIndices) {
                    var module = AI.npcShip.ModuleBridge.Modules[index];
                    if (module is IActivatable activatable) {
                        activatable.ActivateRandomization(false);
                    }
                }
                return true;
            }

            return false;
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
            // no need to send, one sided
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
            // no need to read, one sided
        }
    }
}
