/*
 * Lights a target diode while an NPC's AI is in an aggressive state. OnStateChanged runs its
 * lookup once. It finds a child InterceptorController, follows its ShipMover to the NpcAI and sets
 * aiInitialized. From then on, Update polls NPCState each frame and calls EvaluateNPCState only
 * when it differs from the cached state. OnDestroy removes the controller's stateChanged handler
 * if a controller was found.
 */
using SYSALIN.Client.Ship.Views;
using SYSALIN.Game.SpaceObjects.Controllers;
using Gameplay.NPC.AI;
using UnityEngine;

namespace VFX
{
    public class NpcAggroDiode : MonoBehaviour
    {
        [SerializeField] public Diode targetDiode;

        public InterceptorController _interceptorController;
        public NpcAI npcAI;
        /// <summary>
        /// Starts as the enum's default value, so a first AI state equal to that default triggers
        /// no evaluation.
        /// </summary>
        public NPCState currentNPCState;
        public bool aiInitialized;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Start()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Update()
        {
            if (aiInitialized && npcAI.NPCState != currentNPCState)
            {
                EvaluateNPCState(npcAI.NPCState);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void OnDestroy()
        {
            if (_interceptorController != null)
            {
                _interceptorController.stateChanged -= OnStateChanged;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void EvaluateNPCState(NPCState state)
        {
            // MaintainRange, Pursuing, Return and Attacking switch the diode on. Every other state
            // switches it off.
            switch (state)
            {
                // show target diode if they are aggroed on the player
                case NPCState.MaintainRange:
                case NPCState.Pursuing:
                case NPCState.Return:
                case NPCState.Attacking:
                    targetDiode.ToggleDiode(true);
                    break;

                // hide target diode for all other states.
                default:
                    targetDiode.ToggleDiode(false);
                    break;
            }

            // Caching the state lets Update skip toggling until the AI state changes again.
            currentNPCState = state;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void OnStateChanged(InterceptorController.State state)
        {
            // Later state changes are ignored once the AI reference is cached.
            if (aiInitialized)
                return;

            _interceptorController = GetComponentInChildren<InterceptorController>();
            NpcShipMover npcShipMover = _interceptorController.ShipMover;
            npcAI = npcShipMover.NpcAI;
            aiInitialized = true;
        }
    }
}
