/*
 * Builds, shows, hides and tears down the Unity objects of a sector's environment.
 * InstantiateSector creates an EnvironmentHandle from the sector's own theme, and Instantiate then
 * adds a second theme's objects under that handle's sector object parent. Destroy, Enable and
 * Disable act on the handle's root object. Background objects are loaded from Resources, pushed
 * out along a direction and given an EnvUpdateFarClipDistance that ties them to the camera's far
 * clip; celestial objects and the sun are created under the parents they are given. Created
 * objects are left inactive, ActiveHandle is the one piece of shared state, and lookups by name go
 * through GameObject.Find.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace SYSALIN.Galaxy.Orbits
{
    public static partial class EnvironmentFactory
    {
        static EnvironmentFactory()
        {
            // The id is resolved once, when the class is first used, so shader calls can pass an
            // int instead of the property name.
            SHADER_ID_LIGHT_POSITION = Shader.PropertyToID("_NodePosition");
        }
        /// <summary>
        /// DestroyBackgroundObjects searches the scene for this name, and it is also passed to
        /// loadAndInstantiate for each theme prefab.
        /// </summary>
        public const string ENV_PARENT_NAME = "__EnvScene";
        public const string CELESTIAL_NAME_SUFFIX = "_CelestialObj";
        public const string BACKGROUND_NAME_SUFFIX = "_BackgroundObj";
        public const string SKYBOX_RESOURCE_PATH = "Prefabs/Galaxy/EnvironmentSkybox";
        public const string SUN_RESOURCE_PATH = "Prefabs/Galaxy/EnvironmentSun";
        public const string DEFAULT_ENV_THEME_RESOURCE_PATH = "Prefabs/Galaxy/EnvironmentThemeDefault";
        public const float SUN_DISTANCE_FROM_SCENE_CENTER = 30000f;
        public const float CELESTIAL_OBJECT_DISTANCE_FROM_SCENE_CENTER = 30000f;
        public const float BACKGROUND_OBJECT_DISTANCE_FROM_SCENE_CENTER = 40000f;

#region Static Variable Access
        public static readonly int 
            SHADER_ID_LIGHT_POSITION;
#endregion
#region Static Functions
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EnvironmentHandle InstantiateSector(GameSessionSector sector, Transform parent = null)
        {
            // The sector's own theme supplies the base objects, and the returned handle is then
            // tied back to the sector.
            EnvironmentHandle handle = FirmEnvironmentTheme.InstantiateGameObjects(sector.MyEnvironmentTheme, parent);

            handle.Sector = sector;

            return handle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EnvironmentHandle Instantiate(GameSessionSector sector, EnvironmentTheme theme,
            Transform parent = null)
        {
            // The sector's handle is built first because the theme objects below are parented to
            // its SectorObjectParent.
            var handle = InstantiateSector(sector, parent);
            
            InstantiateToHandleWithoutSkybox(theme, handle);
            return handle;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InstantiateToHandleWithoutSkybox(EnvironmentTheme theme, EnvironmentHandle handle)
        {
            FirmEnvironmentTheme.InstantiateGameObjects(theme, handle.SectorObjectParent.transform);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetDirectionalColorGrading(EnvironmentTheme theme, EnvironmentHandle handle)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string InstanceName(EnvironmentTheme theme)
        {
            // Example: a LocationName of "Nebula" gives "__Nebula". CreateRootGameObject and
            // Destroy(theme) both find the root by this exact name.
            return "__" + theme.LocationName;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async void CreateSolarSystemCelestialObjects(GameSessionSector sector, Transform parent = null)
        {
            string iGuid;
            // Both lookups log an error and stop on failure, so a sector without a guid or without
            // a list entry gets no celestial objects.
            if (!sector.TryGuidOf(out iGuid))
            {
                Debug.LogError("could not retrieve Guid for SystemSceneDefinition");
                return;
            }

            if(!CelestialObjectList.TryForGuid(iGuid, out CelestialObjectList.Entry entry)) {
                Debug.LogError("could not retrieve CelestialObjectDefinitions for "
                    + sector.NameId 
                    + "; Guid: " 
                    + iGuid);
                return;
            }

            var parentTransform = parent.transform;
            // Prefabs load one after another, each await finishing before the next entry starts.
            // Because the method is async void, control returns to the caller at the first await
            // that does not complete at once.
            foreach(var entryPosition in entry.positionList)
            {
                Debug.Log(entryPosition.objectId);
                ExtraData_FilePath fp = entryPosition.extraData;
                // Entries without a file path, and those whose load yields null, are skipped
                // without a log.
                if (fp == null) continue;

                var prefab = await fp.LoadObjectTask();

                if (prefab == null) continue;

                // Perform the disabled instantiation and setup position
                GameObject instance = GameObject.Instantiate(prefab, parentTransform);
                // Instances stay inactive after this method, so something else has to activate
                // them.
                instance.SetActive(false);

                // entryPosition.position is taken as a local offset from parentTransform, and the
                // prefab's own scale is replaced by one.
                instance.transform.localPosition = entryPosition.position;
                instance.transform.localScale = Vector3.one;

                instance.name = entryPosition.objectName;
            }

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Destroy(EnvironmentHandle handle) 
        {
            // Unity defers Destroy to the end of the frame, but the references are cleared at
            // once. SetAsActive's null check on _parentParent then treats the handle as gone.
            // Assigning null through the setter skips its reparenting.
            GameObject.Destroy(handle.SectorObjectParent);
            handle.SectorObjectParent = null;
            
            GameObject.Destroy(handle.GetGameObject());
            handle._parentParent = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Destroy(EnvironmentTheme theme) 
        {
            // When no active object has the theme's instance name, FindOrCreateGameObject makes a
            // new empty one, and that one is destroyed instead.
            GameObject.Destroy(FindOrCreateGameObject(InstanceName(theme)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DestroyBackgroundObjects() 
        {
            // Only the object Find returns for ENV_PARENT_NAME is destroyed, together with its
            // children; if none is active, a fresh empty one is made and destroyed.
            GameObject.Destroy(FindOrCreateGameObject(ENV_PARENT_NAME));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Enable(EnvironmentHandle handle)
        {
            // _parentParent must be set, and Disable has the same need. This is why SetAsActive
            // checks it before disabling the previous handle.
            handle._parentParent.SetActive(true);            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Disable(EnvironmentHandle handle)
        {
            handle._parentParent.SetActive(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetAsActive(EnvironmentHandle handle)
        {
            // One sector's environment shows at a time: the one active before is switched off.
            if (ActiveHandle != null && ActiveHandle != handle && ActiveHandle._parentParent != null)
                Disable(ActiveHandle);

            // When handle is already the active one, nothing is disabled and it is simply enabled
            // again.
            ActiveHandle = handle;
            Enable(handle);
            SetDirectionalColorGrading(handle.SourceTheme, handle);
        }

        /// <summary>
        /// The environment last set as active; null before any.
        /// </summary>
        public static EnvironmentHandle ActiveHandle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GameObject CreateRootGameObject(EnvironmentTheme theme)
        {
            return FindOrCreateGameObject(InstanceName(theme));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddThemePrefabs(EnvironmentTheme theme, Transform parentTransform)
        {
            Debug.Log(theme.LocationName);
            // Each string entry's filepath is handed to loadAndInstantiate, together with the
            // environment root name and the given parent's game object.
            foreach (ExtraData_String eString in theme.extraData_StrList)
            {
                loadAndInstantiate(ENV_PARENT_NAME, eString.filepath, parentTransform.gameObject);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddVolumeProfiles(EnvironmentTheme theme, Transform parentTransform)
        {
            if (theme.VolumeProfiles == null)
                return;

            // Each profile becomes a global volume under the environment, on while it is active.
            foreach (var profile in theme.VolumeProfiles)
            {
                if (profile == null)
                    continue;

                var volumeObject = new GameObject(profile.name);
                // With false, the new object keeps its identity local transform rather than its
                // world pose. A global volume's position does not affect its blend.
                volumeObject.transform.SetParent(parentTransform, false);
                var volume = volumeObject.AddComponent<UnityEngine.Rendering.Volume>();
                volume.isGlobal = true;
                // sharedProfile points at the profile asset itself, so changes made through it
                // alter the asset that every volume using it shares.
                volume.sharedProfile = profile;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GameObject InstantiateBackgroundObjectPrefab(BackgroundObjectPrefab backgroundObjectPrefab, Transform parentTransform)
        {
            // The filepath is a Resources path. A missing asset logs a warning and returns null,
            // which CreateBackgroundObjects skips.
            GameObject prefab = (GameObject)Resources.Load(backgroundObjectPrefab.filepath);
            if (prefab == null) 
	        {
               Debug.LogWarning("Could not load background object from filepath: " + backgroundObjectPrefab.filepath);
               return null;
            }       
            
            Vector3 position = backgroundObjectPrefab.position;

            // Example: a position of (2, -4, 1) gives direction (0.5, -1, 0.25) and distance 4.
            // Only the direction is used here.
            DirectionAndScaleFromPositionAU(position, out Vector3 direction, out float distance);
            GameObject instance = GameObject.Instantiate(prefab, parentTransform);
            // The first placement is 40000 units from the parent in world space along direction.
            // Once the added component handles a render request, it replaces this with a local
            // position based on the camera's far clip.
            instance.transform.position = parentTransform.position + (direction * BACKGROUND_OBJECT_DISTANCE_FROM_SCENE_CENTER);
            instance.transform.localScale = Vector3.one;
            instance.name = backgroundObjectPrefab.objectName;
            // Only direction is set, so percentOfCameraFarClip keeps its default of 80.
            EnvUpdateFarClipDistance farClipDistance = instance.AddComponent<EnvUpdateFarClipDistance>();
            farClipDistance.direction = direction;
            return instance;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async void CreateBackgroundObjects(GameSessionSector sector, Transform parent = null) 
        {
            string iGuid;
            if (!sector.TryGuidOf(out iGuid))
            {
                Debug.LogError("could not retrieve Guid for SystemSceneDefinition");
                return;
            }

            if (!BackgroundObjectList.TryForGuid(iGuid, out BackgroundObjectList.Entry entry))
            {
                Debug.LogError("could not retrieve list of BackgroundObjects for sector" 
                    + sector.NameId 
                    + "; Guid: " 
                    + iGuid);
                return;
            }

            var parentTransform = parent.transform;
            foreach (var prefab in entry.objectListB)
            {
                GameObject instance = InstantiateBackgroundObjectPrefab(prefab, parentTransform);
                // If the added component was enabled, deactivating runs its OnDisable, so its
                // camera hook is live only while the object is active.
                if (instance != null)
                    instance.SetActive(false);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateSun(GameSessionSector sector, EnvironmentHandle handle)
        {
            // The sun prefab comes from the galaxy prefab library, not from the sector; without it
            // no sun is made.
            if(!GalaxyPrefabLibrary.Entry.SunPrefab.TryLoad<GameObject>(out var sunPrefab))
            {
                Debug.LogWarning("sector.MySunInstance.TryLoad<GameObject>(out GameObject sunPrefab) == false");
                return;
            }

            var parentObject = sector.StarCrossParent;

            GameObject sunInstance = GameObject.Instantiate(sunPrefab, parentObject.transform);
            sunInstance.transform.localPosition = Vector3.zero;
            // The base scale is AstralObject.DRAW_SIZE on each axis; OverrideDefaultScale below
            // replaces it with SectorStarScale.
            sunInstance.transform.localScale = Vector3.one * AstralObject.DRAW_SIZE;

            sunInstance.name = sector.MySunInstance.name;
            sunInstance.SetActive(false);

            // The star type is set only when CheckIfThereIsAStarController returns false. Both
            // this branch and the lines below expect the instance to carry a StarController.
            if (!sector.MySunInstance.CheckIfThereIsAStarController())
            {
                sunInstance.GetComponent<StarController>().SetStarType(sector.SectorStarClass);
            }
            var starController = sunInstance.GetComponent<StarController>();
            if (sector.OverrideDefaultColor)
            {
                starController.SetStarColor(sector.SectorStarColor);
            }
            if (sector.OverrideDefaultScale)
            {
                sunInstance.transform.localScale = Vector3.one * sector.SectorStarScale;
            }
            // ResetColor runs last, after any type, color and scale changes.
            starController.ResetColor();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DirectionAndScaleFromPositionAU(Vector3 positionAU, out Vector3 direction, out float distance)
        {
            // Dividing by the largest absolute component leaves that component at exactly ±1. The
            // direction therefore lies on the surface of a unit cube, not a unit sphere.
            float behindDist = math.max(
                math.abs(positionAU.x),
                math.max(
                    math.abs(positionAU.y),
                    math.abs(positionAU.z)
                )
            );
            direction = new Vector3(
                positionAU.x / behindDist,
                positionAU.y / behindDist,
                positionAU.z / behindDist
            );
            // A zero position gives 0/0 on every axis, so direction is all NaN and distance is 0.
            distance = behindDist;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GameObject FindOrCreateGameObject(string name)
        {
            // GameObject.Find only sees active objects, so an inactive object with this name leads
            // to a new one being created.
            var found = GameObject.Find(name);
            if (found != null)
                return found;
            
            return new GameObject(name);
        }
#endregion
	}
}
