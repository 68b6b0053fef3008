/*
 * Runs a target search once and keeps its result until reset. Initialize supplies a
 * DefaultTargetFindingMethod when none is serialized and hands it the AI's spacecraft. Each Tick
 * asks the method for targets only while Targets is null. The action is done as soon as a list,
 * even an empty one, has been stored, and Reset or Activate clears the list so the next tick
 * searches again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.NPC.AI
{
    public partial class ActFindTargets : BaseAction
    {
        [SerializeReference] public TargetFindingMethod TargetFindingMethod;
        [NonSerialized] public List<OrbitObject> Targets;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);
            // The serialized method takes priority; the default is only created when the field is
            // null.
            TargetFindingMethod ??= new DefaultTargetFindingMethod();
            TargetFindingMethod.SpaceCraft = ai.SpaceCraft;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
            TryFindTargets();
            State = IsDone() ? ActionState.Done : ActionState.Doing;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryFindTargets()
        {
            // Once a list is stored, later ticks do not search again, so the result stays fixed
            // until Reset.
            if (Targets != null)
            {
                return;
            }

            Targets = TargetFindingMethod.GetTargets();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsDone()
        {
            // Done depends on a non-null list, not on it having entries; if GetTargets returns
            // null, the action searches again on each tick.
            return Targets != null;
        }

        /// <summary>
        /// Starts a fresh search for the AI: the earlier targets are dropped.
        /// </summary>
        public void Activate(NpcAI ai)
        {
            // Initializes again only for a different AI, which rebinds the search method's
            // spacecraft.
            if (this.ai != ai)
            {
                Initialize(ai);
            }
            Reset();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
            Targets = null;
            State = ActionState.Idle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
        }
    }
}
