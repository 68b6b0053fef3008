/*
 * Each tick activates, at the AI's current target object, every current-phase module that is
 * activatable, not already active and ready. The cached index list is rebuilt whenever there is no
 * target or the phase differs from the cached one, and a tick without a target casts nothing. The
 * behaviour never completes.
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
    public class CastAbilitiesRandomlyPhaseDrivenBeh : CastAbilitiesPhaseDrivenBeh {
        
        public override void Tick() {
            if (AI.CurrentTargetObject == null || LastCachedPhaseIndex != PhaseData.CurrentPhase) {
                CacheCurrentPhaseAbilities();
            }

            if (AI.CurrentTargetObject == null) {
                return;
            }

            foreach (var index in CurrentPhaseAbilitiesIndices) {
                // Indices come from the cache, so they must still be valid positions in the module
                // list.
                var module = AI.npcShip.ModuleBridge.Modules[index];
                if (module is IActivatable activatableModule && !activatableModule.IsAbilityActive && activatableModule.IsReady) {
                    // CurrentTargetObject is set here, since a tick without a target returns
                    // early above.
                    activatableModule.ActivateAbility(AI.CurrentTargetObject.gameObject);
                }
            }
        }
        
        public override bool IsCompleted() {
            return false;
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
            // no need to cast specific abilities
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
            // no need to cast specific abilities
        }
    }
}
