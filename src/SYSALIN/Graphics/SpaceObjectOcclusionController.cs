/*
 * Switches between two sets of objects around the local player: the renderers root and the
 * gameObjects list trade visibility when the player is revived or dies on the bridge. The enter
 * and exit box triggers capture the renderers to toggle the first time the local player walks in,
 * then stay disabled until ResetTriggers runs on a later revival.
 */
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Network;
using SYSALIN.Ship;
using SYSALIN.Ship.Object;
using UnityEngine;
using Player = SYSALIN.Game.Player.Player;

namespace SYSALIN.Graphics
{
    /// <summary>
    /// Shows and hides the renderers of a ship or environmental object
    /// depending on the local player's position and life state.
    /// </summary>
    public class SpaceObjectOcclusionController : MonoBehaviour
    {
        [SerializeField]
        public List<BoxCollider> enterTriggers;

        [SerializeField]
        public List<BoxCollider> exitTriggers;

        [SerializeField]
        public List<GameObject> gameObjects;

        [SerializeField]
        public GameObject renderers;

        /// <summary>
        /// Snapshot of the MeshRenderers under renderers taken at trigger entry; renderers added
        /// after that are not toggled.
        /// </summary>
        public MeshRenderer[] _renderersToDisable;
        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        /// <summary>
        /// Last value passed to Toggle.
        /// </summary>
        public bool _showOccluded;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Start()
        {
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // Subscribed while enabled and dropped in OnDisable through the same collection.
            _listeners.Add(EventController.LifeformStateChanged.Subscribe(OnLifeformStateChanged));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            _listeners.Unsubscribe();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetTriggers()
        {
            // Re-arms every enter and exit trigger so the next entry is detected again.
            foreach (var enterTrigger in enterTriggers)
            {
                enterTrigger.enabled = true;
            }

            foreach (var exitTrigger in exitTriggers)
            {
                exitTrigger.enabled = true;
            }
        }

        // Event listener for LifeformStateChanged
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnLifeformStateChanged(ILifeform lifeForm, LifeState state, DeathCause arg3)
        {
            // Only Alive and Dying are handled; every other state is ignored.
            switch (state)
            {
                case LifeState.Alive:
                    // On revival on the bridge: re-arm the triggers, show the renderers root and
                    // hide each object in gameObjects.
                    if (lifeForm.IsLocalPlayer &&
                        lifeForm.CurrentSpace.OcclusionZone == OcclusionZoneType.Bridge)
                    {
                        ResetTriggers();
                        renderers.SetActive(true);
                        gameObjects.ForEach(go => go.SetActive(false));
                    } 
                    break;

                case LifeState.Dying:
                    // On dying, both the lifeform's space and LocalPlayerOcclusionController's
                    // current zone must be Bridge; the swap is the reverse of the Alive case.
                    if (lifeForm.IsLocalPlayer &&
                        lifeForm.CurrentSpace.OcclusionZone == OcclusionZoneType.Bridge &&
                        LocalPlayerOcclusionController.Instance._currentZone == OcclusionZoneType.Bridge)
                    {
                        renderers.SetActive(false);
                        gameObjects.ForEach(go => go.SetActive(true));
                    }

                    break;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                var player = other.GetComponentInParent<Player>();
                if (player != null && player.IsLocalPlayer)
                {
                    // All triggers are disabled on the first local-player entry, so further
                    // contacts are ignored until ResetTriggers.
                    enterTriggers.ForEach(trigger => trigger.enabled = false);
                    exitTriggers.ForEach(trigger => trigger.enabled  = false);

                    _renderersToDisable = renderers.GetComponentsInChildren<MeshRenderer>();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Toggle(bool showingOccluded)
        {
            _showOccluded = showingOccluded;

            // Sets enabled on each snapshot renderer to the given value.
            for (var i = 0; i < _renderersToDisable.Length; i++)
            {
                _renderersToDisable[i].enabled = showingOccluded;
            }
        }
    }
}
