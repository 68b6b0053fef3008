/*
 * Places the modules held under a module-upgrader carryable onto a hull. Each module goes into an
 * overlapping build socket, or into a new socket sized by the current build process, through an
 * IModuleSpawner found in the InterfaceRegistry. After each placement the preview radar module is
 * destroyed and build mode is turned off. BuildUpdate refreshes render validity on every renderer
 * spawned by child modules, inactive ones included.
 */
using SYSALIN.Client.Player.Interactions.Build;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using Gameplay.Carryables;
using Opsive.UltimateCharacterController.Character;
using UnityEngine;


namespace SYSALIN.Ship.Object
{
    public partial class ModuleUpgraderEffects : MonoBehaviour
    {
        public InteractiveCarryableModuleUpgrader Carryable;
        public bool carriedByLocalPlayer;
        public BuildSocketController buildSocketController;
        public BuildProcessController buildProcessController;

        public void OnEnable()
        {
            Carryable.OnCarried += StartBeingCarried;
            var lookAt = Carryable.GetComponentInChildren<CharacterLookAt>();
            // Caps the look source's depth at the current distance from the look origin to the
            // carryable.
            lookAt.GetLookSource().MaxLookDepth = Vector3.Distance(lookAt.LookOrigin.position, Carryable.transform.position);
        }

        public void OnDisable()
        {
            Carryable.OnCarried -= StartBeingCarried;
        }

        public void StartBeingCarried(ICarrier carrier)
        {
            SetCarrierState(carrier, true);
        }

        public void StopBeingCarried(ICarrier carrier)
        {
            SetCarrierState(carrier, false);
        }

        public void TryAddModules()
        {
            // CleanUp and DisableBuildMode run after each module, not once for the whole batch.
            var modules = GetComponentsInChildren<CellModule>();
            foreach (var m in modules)
            {
                TryAddModule(m);
            }
        }

        public void TryAddModule(CellModule module)
        {
            var hull = buildSocketController.AttachedHull;
            // With no hull nothing is placed, and build mode stays on.
            if (hull == null)
            {
                return;
            }

            // The socket search and any new socket both use the current build process's size at
            // this object's position and rotation.
            if (!hull.TryGetOverlappedBuildSocket(transform.position, transform.rotation, buildProcessController.CurrentBuildProcess.GetBuildSize(),
                    out var socket))
            {
                socket = hull.AddBuildSocket(buildProcessController.CurrentBuildProcess.GetBuildSize(), transform.position, transform.rotation);
            }

            // Without a registered spawner the module is not placed, but cleanup and the exit from
            // build mode still run.
            if (InterfaceRegistry.TryFindImplementations(out IModuleSpawner spawner))
            {
                spawner.AddModuleFromPrefab(module, socket);
            }

            CleanUp();

            buildProcessController.CurrentBuildProcess.DisableBuildMode();
        }
        
        public void CleanUp()
        {
            var radar_primitive_module = GetComponentInChildren<RadarPrimativeModule>();
            if (radar_primitive_module != null)
            {
                GameObject.Destroy(radar_primitive_module.gameObject);
            }
        }

        public void BuildUpdate(BuildProcess build)
        {
            // Passing true includes inactive modules in the refresh.
            foreach (var module in GetComponentsInChildren<CellModule>(true))
            {
                foreach (var spawner in module.PrefabSpawners)
                {
                    foreach (var renderer in spawner.SpawnedRenderers)
                    {
                        var renderModifiers = renderer.gameObject.GetComponents<RenderModifier>();
                        foreach (var renderModifier in renderModifiers)
                        {
                            renderModifier.UpdateValidity();
                        }
                    }
                }
            }
        }
    }
}
