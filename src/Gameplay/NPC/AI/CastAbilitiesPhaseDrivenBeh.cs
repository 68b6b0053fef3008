/*
 * Base for behaviours that cast ship abilities by phase. Each PhaseDrivenAbilities entry maps a
 * phase index to ability ids, and GetCurrentPhaseAbilitiesIndices turns the ids for the current
 * phase into positions in the NPC ship's module list. CacheCurrentPhaseAbilities stores that list
 * together with the phase it was built for, so subclasses can detect a phase change by comparing
 * LastCachedPhaseIndex with the current phase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public abstract class CastAbilitiesPhaseDrivenBeh : PhaseDrivenBehaviour {
        
        [FormerlySerializedAs("AbilitiesSetup")]
        [SerializeField] 
        public List<PhaseDrivenAbilities> abilitiesSetup;
        
        /// <summary>
        /// Starts as 0, 1, 2 until the first cache replaces it.
        /// </summary>
        public List<int> CurrentPhaseAbilitiesIndices = Enumerable.Range(0, 3).ToList();
        
        public int LastCachedPhaseIndex = -1;

        public override NPCState State { get { return NPCState.CastingAbility; } }

        
        public override bool TryActivateBehaviour(BaseCommand command) {
            // Resetting to -1 makes a subclass tick that compares it with the current phase
            // rebuild the cache.
            LastCachedPhaseIndex = -1;
            if (command is CommandTransitionPhase transition) {
                PhaseData.CurrentPhase = transition.PhaseIndex;
            }

            return true;
        }

        public override void OnBehaviourEnd() {
        }

        public List<int> GetCurrentPhaseAbilitiesIndices() {
            int currentPhaseIndex = abilitiesSetup.FindIndex(x => x.PhaseIndex == PhaseData.CurrentPhase);
            // When no entry exists for this phase, or its entry lists no ids, every module index
            // is used; for example, 4 modules give 0, 1, 2, 3.
            if (currentPhaseIndex == -1 || abilitiesSetup[currentPhaseIndex].AbilityIndices.Count == 0) {
                return Enumerable.Range(0, AI.npcShip.ModuleBridge.Modules.Count).ToList();
            }

            List<int> abilityIndices = new List<int>();
            foreach (var ability in abilitiesSetup[currentPhaseIndex].AbilityIndices) {
                // Ids without a matching activatable module are skipped, so the result can be
                // shorter than the configured list, or empty. Only the first matching module
                // counts for each id.
                int abilityIndex = AI.npcShip.ModuleBridge.Modules.FindIndex(x => x is IActivatable activatableModule && 
                                                                                  activatableModule.AbilityId == ability);
                if (abilityIndex != -1) {
                    abilityIndices.Add(abilityIndex);
                }
            }
            
            return abilityIndices;
        }

        public void CacheCurrentPhaseAbilities() {
            LastCachedPhaseIndex = PhaseData.CurrentPhase;
            CurrentPhaseAbilitiesIndices = GetCurrentPhaseAbilitiesIndices();
        }
    }
}
