#if UNITY_EDITOR
using UnityEditor;
#endif
using System;
using System.Collections.Generic;
using SYSALIN.Client.Ship.Hull;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Repair;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using System.Linq;

namespace SYSALIN.Graphics
{
    public partial class ReflectionCubeController : MonoBehaviour, ILightSourceReceiver
    {
        public const int CUBEMAP_SIZE = 128;

        public List<ReflectionCubeGroup> groups = new List<ReflectionCubeGroup>();

        public List<ReflectionCube> reflectionCubes;
        [NonSerialized] public Dictionary<UUID, ReflectionCube> _reflectionCubeMap = new Dictionary<UUID, ReflectionCube>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Awake()
        {
            GetAllChildReflectionCubeComponents();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAllChildReflectionCubeComponents()
        {
            reflectionCubes = new List<ReflectionCube>();
            GetAllChildReflectionCubesRecursive(transform, ref reflectionCubes);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void GetAllChildReflectionCubesRecursive(Transform currentTransform, ref List<ReflectionCube> reflectionProbesList)
        {
            ReflectionCube reflectionProbe = currentTransform.GetComponent<ReflectionCube>();
            if (reflectionProbe != null)
            {
                reflectionProbesList.Add(reflectionProbe);
            }

            for (int i = 0; i < currentTransform.childCount; i++)
            {
                GetAllChildReflectionCubesRecursive(currentTransform.GetChild(i), ref reflectionProbesList);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Register(ReflectionCube reflectionCube)
        {
            if (!reflectionCubes.Contains(reflectionCube))
            {
                ValidateReflectionCube(reflectionCube);
                AddToGroups(reflectionCube);
                reflectionCubes.Add(reflectionCube);
            }
        }

        // Enables and disables the reflection cubes matching the light event
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnLightEvent(LightEvent lightEvent)
        {
            if (LoadManager.isLoadingEveryone)
            {
                return;
            }

            ReflectionCubeGroup grp = FindGroup(lightEvent);
            if (grp != null)
            {
                ApplyGroup(grp);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ReflectionCubeGroup FindGroup(LightEvent e)
        {
            ReflectionCubeGroup lightsOn = null;
            foreach (ReflectionCubeGroup grp in groups)
            {
                if (grp.Check(e))
                {
                    lightsOn = grp;
                    break;
                }
            }

            return lightsOn;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ReflectionCubeGroup FindGroupOrCreate(LightEvent e)
        {
            ReflectionCubeGroup lightsOn = null;
            foreach (ReflectionCubeGroup grp in groups)
            {
                if (grp.Check(e))
                {
                    lightsOn = grp;
                    break;
                }
            }

            if (lightsOn == null)
            {
                lightsOn = new ReflectionCubeGroup(e);
                groups.Add(lightsOn);
            }

            return lightsOn;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ApplyGroup(ReflectionCubeGroup grp)
        {
            foreach (ReflectionCube cube in reflectionCubes)
            {
                if (grp.cubes.Contains(cube.uuid))
                {
                    cube.gameObject.SetActive(true);
                }
                else
                {
                    cube.gameObject.SetActive(false);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RebuildUUIDMap()
        {
            _reflectionCubeMap.Clear();
            foreach (ReflectionCube refl in reflectionCubes)
            {
                if (refl.uuid == null || refl.uuid == UUID.Empty)
                {
                    continue;
                }

                _reflectionCubeMap[refl.uuid] = refl;
            }
        }

        // mass set of our cubemaps
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCubemapsEnabled(bool enable)
        {
            foreach (ReflectionCube item in reflectionCubes)
            {
                item.gameObject.SetActive(enable);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetupReflectionCubes()
        {
            AddCubesToController(transform);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ValidateReflectionCube(ReflectionCube rc)
        {
            if (_reflectionCubeMap.ContainsKey(rc.uuid))
            {
                rc.uuid = UUID.Random();
            }

            _reflectionCubeMap[rc.uuid] = rc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddToGroups(ReflectionCube rc)
        {
            foreach (ReflectionCubeGroup grp in groups)
            {
                grp.cubes.Add(rc.uuid);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveDeletedReflectionCubes()
        {
            List<ReflectionCube> reflectionCubesToRemove = new List<ReflectionCube>();
            foreach (ReflectionCube reflectionCube in reflectionCubes)
            {
                if (reflectionCube == null)
                {
                    reflectionCubesToRemove.Add(reflectionCube);
                    continue;
                }

                if (reflectionCube.gameObject == null)
                {
                    reflectionCubesToRemove.Add(reflectionCube);
                    continue;
                }
            }

            foreach (ReflectionCube reflectionCube in reflectionCubesToRemove)
            {
                reflectionCubes.Remove(reflectionCube);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void BakeNow(LightEvent e)
        {
            if (e.State != ShipState.NORMAL)
            {
                return;
            }

            ReflectionCubeGroup grp = FindGroupOrCreate(e);
            int count               = 0;
            foreach (ReflectionCube cube in reflectionCubes)
            {
                if (grp.cubes.Contains(cube.uuid))
                {
                    Cubemap cubemap = FindCubemap(cube, e);
                    if (cubemap == null)
                    {
                        continue;
                    }

                    cube.SetCubemap(cubemap);
                    ++count;
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Camera CreateCamera()
        {
            GameObject go = new GameObject("Reflection " + " (" + Guid.NewGuid().ToString() + ")", typeof(Camera))
            {
                hideFlags = HideFlags.HideAndDontSave,
                active = false,
            };

            Camera camera = go.GetComponent<Camera>();

            HDAdditionalCameraData hdcam = camera.GetComponent<HDAdditionalCameraData>();
            if (hdcam == null)
            {
                hdcam = go.AddComponent<HDAdditionalCameraData>();
            }
            hdcam.hideFlags = HideFlags.HideAndDontSave;

            return camera;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Cubemap NewCubemap()
        {
            Cubemap newCube = new Cubemap(CUBEMAP_SIZE, Enum.Parse<TextureFormat>("BC6H"), true);
            newCube.hideFlags = HideFlags.HideAndDontSave;
            return newCube;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Cubemap FindCubemap(ReflectionCube reflectionCube, LightEvent e)
        {
            return reflectionCube._hdProbe.bakedTexture as Cubemap;
        }
    }
}
