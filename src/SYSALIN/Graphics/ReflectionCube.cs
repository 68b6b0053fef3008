/*
 * Wraps an HDRP reflection probe so a ReflectionCubeController can find it by uuid, register it
 * and give it a baked cubemap. A light event either uses an already known controller or locates
 * one first, then asks it to bake.
 */
using SYSALIN.Ship.Hull;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using SYSALIN.Client.Ship.Hull;
using SYSALIN.Game;
using SYSALIN.Network;

namespace SYSALIN.Graphics
{
    [RequireComponent(typeof(ReflectionProbe))]
    [ExecuteInEditMode]
    public class ReflectionCube : MonoBehaviour, ILightSourceReceiver
    {
        /// <summary>
        /// Key into the controller's group lists; the controller replaces it with a random one if
        /// the value is already registered.
        /// </summary>
        public UUID uuid;

        public HDProbe _hdProbe;
        public ReflectionCubeController _controller;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Awake()
        {
            _hdProbe = GetComponent<HDProbe>();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCubemap(Cubemap cubemap)
        {
            ReflectionProbe _probe = GetComponent<ReflectionProbe>();
            // Fetched again here so the call works whether or not Awake has run.
            _hdProbe = GetComponent<HDProbe>();
            // Custom mode makes the probe use the texture assigned next instead of its own
            // capture.
            _probe.mode           = ReflectionProbeMode.Custom;
            _hdProbe.customTexture = cubemap;
        }

        /*
         * Register the refl probe, have the controller check if the event is of concern, update appropriately
         */
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnLightEvent(LightEvent e)
        {
            if (_controller != null) // important during editmode as must find the controller
            {
                // The controller's Register ignores a cube it already holds, so calling it on
                // every event adds nothing new.
                _controller.Register(this);
                _controller.BakeNow(e);
            }
            else
            {
                GetAndRegisterController();
                if (_controller != null)
                {
                    // With a newly found controller the event argument is not used; state, ship
                    // type and hull come from the gameplay ship-swapping state, and BakeNow does
                    // nothing unless that state is NORMAL.
                    _controller.BakeNow(new LightEvent()
                    {
                        State = GameplayManager.Instance.GameplayState._shipSwappingState,
                        ShipType = GameplayManager.Instance.GameplayState._shipSwappingShipType,
                        Hull = GameplayManager.Instance.GameplayState._shipSwappingHullHash,
                    });
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAndRegisterController()
        {
            // Outside play mode the controller is searched for under the in-hull light source
            // controller, inactive children included.
            if (!Application.isPlaying)
            {
                _controller = InHullLightSourceController.Instance.GetComponentInChildren<ReflectionCubeController>(true);
                if (_controller == null)
                {
                    _controller = InHullLightSourceController.Instance.GetComponentInChildren<ReflectionCubeController>(true);
                }
            }

            // Falls back to the nearest parent controller only if nothing was found yet.
            _controller ??= GetComponentInParent<ReflectionCubeController>(true);

            if (_controller)
            {
                _controller.Register(this);
            }
        }
    }
}
