/*
 * Base for behaviours that follow a networked phase. Initialize fills PhaseData from shared data
 * of type DataNetworkedPhase only when no instance is already assigned.
 */
using System;
using Code;
using SYSALIN.Client.Utils;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Code.Utilities.Attributes;
using Gameplay.Ship;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.NPC.AI {
    [Serializable]
    public abstract class PhaseDrivenBehaviour : BaseBehaviour {
        
        public DataNetworkedPhase PhaseData;

        public override void Initialize(NpcAI ai) {
            base.Initialize(ai);
            PhaseData ??= GetSharedData<DataNetworkedPhase>();
        }
    }
}
