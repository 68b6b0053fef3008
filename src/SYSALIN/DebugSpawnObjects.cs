/*
 * Debug menu page for spawning objects in the main game scene. OnGUI stacks three parts: a mode
 * selector for carryables, weapons or space objects, mode-specific spawn, fix and despawn buttons,
 * and a scrolling list of Spawnables entries whose rows each carry their own Spawn button. The
 * shared SpawnablesList is cleared and refilled for the current mode on every list draw, then
 * sorted by lock state, name or filter match. All state is static, so mode, filter, toggles and
 * spawn offsets persist across openings and are shared by every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ResourceAssets;
using UnityEngine;
using System.IO;
using SYSALIN.Utils;
using Photon.Pun;
using SYSALIN.Space;
using Logger = SYSALIN.Debug;

namespace SYSALIN
{
    public partial class DebugSpawnObjects : IDebug
    {
        public string MenuName => "Spawn Objects";
        
        public static string _searchFilter = "";
        public static Vector2 _scrollPosition;
        /// <summary>
        /// Rebuilt from scratch by each Populate method, so entries from a previous mode never
        /// survive a refill.
        /// </summary>
        public static readonly List<Spawnables> SpawnablesList = new List<Spawnables>();
        public static bool _hideLockedItems = true;

        /// <summary>
        /// Also decides which Populate method runs and which spawn counter UpdateIntervaled
        /// refreshes.
        /// </summary>
        public static ObjectType _selectedType = ObjectType.Carryable;
        public static int _carryableSpawnOffset = 0;
        /// <summary>
        /// Starts at 500; UpdateIntervaled recomputes it as 500 plus the sector's count of stations
        /// or cargo pods.
        /// </summary>
        public static int _spaceObjectSpawnOffset = 500;

        /// <summary>
        /// Shared by every row, so toggling warp or depleted on one entry changes it for all of
        /// them.
        /// </summary>
        public static bool warpIn = false;
        public static bool spawnDepleted = false;

        public bool EnabledInActiveScene(string activeSceneName)
        {
            return activeSceneName == SceneService.Get.MainGameSceneName;
        }
        
        public void OnEnter(DebugMenu debugMenu, DebugInputActions debugInput)
        {
        }

        public void OnOpen()
        {
            var qM = InventoryService.Get;
            // Only a zero offset is recomputed here, while the carryable offset is refreshed on
            // every open. Example: in space-object mode with 3 active stations it becomes 503.
            if (_spaceObjectSpawnOffset == 0)
            {
                _spaceObjectSpawnOffset = 500 + MapWorldManager.CurrentSector.ActiveStations.GetValueOrDefault(_selectedType == ObjectType.SpaceObject ? OrbitObjectType.Station : OrbitObjectType.CargoPod, 0);
            }

            _carryableSpawnOffset = qM.GetItemCount(qM.GameAssetContainer);
        }

        public void OnExit()
        {
        }
        
        public void Update()
        {
        }

        public void UpdateIntervaled()
        {
            // Carryable mode refreshes both the item count and the list on the slower interval
            // tick, while other modes only refresh the space-object offset from the station or
            // cargo pod count.
            if (_selectedType == ObjectType.Carryable)
            {
                _carryableSpawnOffset = InventoryService.Get.GetItemCount(InventoryService.Get.GameAssetContainer);
                PopulateCarryablesList();
            }
            else
            {
                _spaceObjectSpawnOffset = 500 + MapWorldManager.CurrentSector.ActiveStations.GetValueOrDefault(_selectedType == ObjectType.SpaceObject ? OrbitObjectType.Station : OrbitObjectType.CargoPod, 0);
            }
        }

        public void OnGUI()
        {
            DrawObjectTypeSelector();
            DrawObjectPlacementOptions();
            DrawFilterAndList();
        }

        public static void DrawObjectTypeSelector()
        {
            // Enum values 0 to 2 follow the button order, so the clamped index marks the current
            // mode's button with the box style.
            var index = Mathf.Clamp((int)_selectedType, 0, 2);
            GUILayout.Label("Placement Mode:");
            DebugGUILayout.BeginHorizontal();
            if (GUILayout.Button("Carryables", index == 0 ? GUI.skin.box : GUI.skin.button)) _selectedType = ObjectType.Carryable;
            if (GUILayout.Button("Weapons", index == 1 ? GUI.skin.box : GUI.skin.button)) _selectedType = ObjectType.WeaponBuildBox;
            if (GUILayout.Button("Space Objects", index == 2 ? GUI.skin.box : GUI.skin.button)) _selectedType = ObjectType.SpaceObject;
            DebugGUILayout.EndHorizontal();
            
        }

        public static void DrawObjectPlacementOptions()
        {
            GUILayout.Space(10f);
            GUILayout.BeginHorizontal();
            // Weapons mode draws nothing in this row.
            if (_selectedType == ObjectType.Carryable) DrawCarryablesOptions();
            if (_selectedType == ObjectType.SpaceObject) DrawSpaceObjectOptions();
            GUILayout.EndHorizontal();
        }

        public static void DrawCarryablesOptions()
        {
            GUILayout.Label($"Spawn Count: {_carryableSpawnOffset}");
            GUILayout.Space(10f);
            // Carryables spawn into the inventory service's game asset container.
            var curChosenPlacementLoc = InventoryService.Get.GameAssetContainer;
            // This spawn call passes the carryable offset shown in the label above.
            if (GUILayout.Button($"Spawn")) CreateObjectRequestProcessor.SpawnObjectRequest(_carryableSpawnOffset, curChosenPlacementLoc);
            GUILayout.Space(3f);
            if (GUILayout.Button($"Despawn All")) PhotonNetwork.RemoveAllRuntimeSceneViews();
            GUILayout.Space(10f);
        }

        public static void DrawSpaceObjectOptions()
        {
            GUILayout.Label($"Spawn Count: {_spaceObjectSpawnOffset}");
            GUILayout.Space(10f);
            DebugGUILayout.BeginHorizontal();
            // Fix, Adventure, Resources and Despawn All each act with one click; Resources seeds
            // namespaces from the current sector's resource counts.
            if (GUILayout.Button($"Fix", GUILayout.Height(50f))) { CreateObjectRequestProcessor.FixObjects(); }
            if (GUILayout.Button($"Adventure", GUILayout.Height(50f))) {SpawnRequestProcessor.SpawnAdventures(true); }
            if (GUILayout.Button($"Resources", GUILayout.Height(50f))) { PCGResourceService.Get.Try_initNamespaces(MapWorldManager.CurrentSector.GetResourceCountDictionary()); }

            if (GUILayout.Button($"Despawn All", GUILayout.Height(50f))) { MapWorldManager.CurrentSector.ClearSpaceObjects(); }
            GUILayout.Space(10f);
            DebugGUILayout.EndHorizontal();
            if (_selectedType != ObjectType.SpaceObject) return;

            foreach (var item in SpawnablesList)
            {
                item.DrawEntry();
            }

            GUILayout.Space(10f);
        }

        public static void DrawFilterAndList()
        {
            GUILayout.Space(20f);

            // The count in the label is read before this frame's refill further down.
            GUILayout.BeginVertical("GroupBox");
            DebugGUILayout.BeginHorizontal();
            GUILayout.Label($"Filter ({SpawnablesList.Count}):");
            GUILayout.Label("Hide Locked Items?");
            // The toggle changes only how locked entries are named and ordered; no entry is
            // removed from the list.
            _hideLockedItems = GUILayout.Toggle(_hideLockedItems, _hideLockedItems ? "On" : "Off");
            DebugGUILayout.EndHorizontal();
            _searchFilter = GUILayout.TextField(_searchFilter);
            DebugGUILayout.EndVertical();

            _scrollPosition = GUILayout.BeginScrollView(_scrollPosition);
            DrawSpawnablesList();
            GUILayout.EndScrollView();
        }

        public static void DrawSpawnablesList()
        {
            // The list is repopulated on every GUI event for the current mode, so it follows the
            // registries as they change.
            if (_selectedType == ObjectType.Carryable)
            {
                PopulateCarryablesList();
            }

            if (_selectedType == ObjectType.WeaponBuildBox)
            {
                PopulateCompositeWeaponsList();
            }

            if (_selectedType == ObjectType.SpaceObject)
            {
                PopulateSpaceObjectsList();
            }

            // With no filter, unlocked entries sort ahead of locked ones, since false compares
            // below true.
            if (string.IsNullOrWhiteSpace(_searchFilter))
            {
                SpawnablesList.Sort((s1, s2) => s1.IsLocked.CompareTo(s2.IsLocked));
            }
            else if (!_hideLockedItems)
            {
                // With a filter and locked items shown, entries sort by name ignoring case, with
                // unlocked first among equal names; the filter text itself does not change the
                // order.
                SpawnablesList.Sort((s1, s2) =>
                {
                    var upperStringComparison = String.Compare(s1.name, s2.name, StringComparison.CurrentCultureIgnoreCase);
                    return upperStringComparison == 0 ? s1.IsLocked.CompareTo(s2.IsLocked) : upperStringComparison;
                });
            }
            else
            {
                // With a filter and locked items hidden, lock state decides first. Within one lock
                // state, when the filter occurs in the two names joined end to end, the pair
                // compares by whether each name matches, and true ranks above false: for filter
                // "gun", "Gun A" against "Box" gives 1, so "Gun A" sorts after "Box". Pairs where
                // neither name matches compare equal.
                SpawnablesList.Sort((s1, s2) =>
                {
                    var isCompare = s1.IsLocked.CompareTo(s2.IsLocked);
                    if (isCompare == 0)
                    {
                        var name1 =
                            s1.name.IndexOf(_searchFilter, StringComparison.OrdinalIgnoreCase) >= 0;
                        var name2 =
                            s2.name.IndexOf(_searchFilter, StringComparison.OrdinalIgnoreCase) >= 0;
                        var fileName1 =
                            s1.filename.IndexOf(_searchFilter, StringComparison.OrdinalIgnoreCase) >= 0;
                        var fileName2 =
                            s2.filename.IndexOf(_searchFilter, StringComparison.OrdinalIgnoreCase) >= 0;

                        var both = s1.name + s2.name;
                        var isName = name1.CompareTo(name2);
                        var isFileName = fileName1.CompareTo(fileName2);

                        if (both.IndexOf(_searchFilter, StringComparison.OrdinalIgnoreCase) >= 0) return isName;

                        if (isName > 0 && isFileName > 0)
                        {
                            var upperStringComparison =
                                String.Compare(s1.name, s2.name, StringComparison.CurrentCultureIgnoreCase);
                            return upperStringComparison;
                        }

                        if (isName > 0 && isFileName < 0)
                        {
                            return isName;
                        }

                        if (isName < 0 && isFileName > 0)
                        {
                            return isFileName;
                        }

                        if (isName < 0 && isFileName < 0)
                        {
                            return isName;
                        }
                    }

                    return isCompare;
                });
            }
            
            // Rows are drawn in sorted order; the search filter orders the list but never hides an
            // entry.
            foreach (var item in SpawnablesList) { item.DrawEntry(); }
        }

        public static void PopulateList()
        {
            switch (_selectedType)
            {
                case ObjectType.SpaceObject:
                    PopulateSpaceObjectsList();
                    break;
                case ObjectType.WeaponBuildBox:
                    PopulateCompositeWeaponsList();
                    break;
                default:
                    PopulateCarryablesList();
                    break;
            }
        }

        public static void PopulateCarryablesList()
        {
            var carryables = GameReg.Carryables.GetAssetRefList();
            var customSpawnables = GameReg.Spawnables.GetFilenames();
            SpawnablesList.Clear();
            // Custom spawnables are listed first, then registry carryables, each time after
            // clearing the list.
            foreach (var item in customSpawnables)
            {
                var name = string.Empty;
                try
                {
                    name = SpawnablesService.GetSpawnableDisplayName(item);
                }
                catch (KeyNotFoundException)
                {
                    // A file with no display name still gets an entry, with an empty name, after
                    // the error is logged.
                    Logger.LogError($"Component has missing item! :{item}");
                }

                SpawnablesList.Add(new Spawnables(name, item, false, typeof(SpawnableLink)));
            }

            foreach (var car in carryables)
            {
                var name = car.UItem.Name;
                // Carryables without a name get a placeholder built from their list position, e.g.
                // the fifth reads "Carry[4] (Name not set)".
                if (string.IsNullOrWhiteSpace(name))
                {
                    Logger.LogWarning(carryables.IndexOf(car));
                    name = $"Carry[{carryables.IndexOf(car)}] (Name not set)";
                }

                SpawnablesList.Add(new Spawnables(name, car.AssetGuid.Name, false,
                    AssetService.GetActualResourceType(car.AssetGuid.Name)));
            }
        }

        public static void PopulateCompositeWeaponsList()
        {
            SpawnablesList.Clear();
        }

        public static void PopulateSpaceObjectsList()
        {
            var springPath = Application.streamingAssetsPath;
            var targetDir = new DirectoryInfo(Path.Combine(springPath, "SectorMappings"));
            // Only a top-level file named sector_testing.json counts, so only a sector asset named
            // sector_testing, in any letter case, passes the check below. GetFiles throws if the
            // SectorMappings folder is missing.
            var files = targetDir.GetFiles("sector_testing.json", SearchOption.TopDirectoryOnly);
            
            SpawnablesList.Clear();
            foreach (var asset in GameReg.Sectors.GetAssetRefList())
            {
                var file = new FileInfo(Path.Combine(targetDir.FullName, $"{asset.AssetGuid.Name}.json"));
                if (!files.Any(f => string.Equals(f.FullName, file.FullName, StringComparison.OrdinalIgnoreCase))) continue;

                foreach (var mapEntry in SectorService.GetMapEntries(asset))
                {
                    // Each map entry of a matching sector becomes one origin entry; e.g. sector
                    // sector_testing with category abbreviation ST yields
                    // "sector_testing_Origin_ST".
                    var originName = $"{asset.AssetGuid.Name}_Origin_{mapEntry.CategoryAbbreviation()}";
                    SpawnablesList.Add(new Spawnables(originName, asset.AssetGuid.Guid, false, typeof(ImportRotation)));
                }
            }
        }

        public enum ObjectType { Carryable, WeaponBuildBox, SpaceObject }
        
        public partial class Spawnables
        {
            /// <summary>
            /// Locked entries drop the [LOCKED] prefix while locked items are hidden; links and
            /// space objects show just the name, and other types add the file name in brackets.
            /// </summary>
            public string DisplayName
            {
                get
                {
                    if (IsLocked && _hideLockedItems) return name;
                    var lockedPrefix = IsLocked ? "[LOCKED] " : "";
                    if (_objectType == typeof(SpawnableLink)) return lockedPrefix + name;
                    if (_objectType == typeof(SpaceObject)) return lockedPrefix + name;
                    
                    return lockedPrefix + $"[{filename}] " + name;
                }
            }
            
            public readonly string name;
            public readonly string filename;
            public readonly bool IsLocked;
            public readonly GUIDUnion _guidUnion;
            public readonly Type _objectType;
            
            public void DrawEntry()
            {
                GUILayout.Space(3f);

                DebugGUILayout.BeginHorizontal();
                // Composite weapons show only their display name; other types append the file name
                // again in brackets.
                if (_objectType == typeof(CompositeWeaponAsset))
                {
                    GUILayout.Label($"{DisplayName}");
                }

                if (_objectType != typeof(CompositeWeaponAsset))
                {
                    GUILayout.Label($"{DisplayName} [{filename}]");
                }
                DebugGUILayout.EndHorizontal();
                
                GUILayout.Space(3f);

                DebugGUILayout.BeginHorizontal();
                if (GUILayout.Button($"Spawn"))
                {
                    // Routing depends on warp mode and type: space objects and origin entries
                    // spawn by guid string, spawnable links by file name, and other types by file
                    // name when warping but by guid otherwise.
                    if (warpIn)
                    {
                        if (_objectType == typeof(SpaceObject) || _objectType == typeof(ImportRotation))
                        {
                            SpawnRequestProcessor.SpawnOrbitalObjectWarpIn(_guidUnion.Guid.ToString());
                        }
                        else
                        {
                            CreateObjectRequestProcessor.SpawnObjectRequestWarpIn(_carryableSpawnOffset, filename);
                        }
                    }
                    else
                    {
                        if (_objectType == typeof(SpaceObject) || _objectType == typeof(ImportRotation))
                        {
                            SpawnRequestProcessor.SpawnOrbitalObjectRequest(_guidUnion.Guid.ToString());
                        }
                        else if (_objectType == typeof(SpawnableLink))
                        {
                            CreateObjectRequestProcessor.SpawnObjectRequest(_carryableSpawnOffset, filename);
                        }
                        else
                        {
                            CreateObjectRequestProcessor.SpawnObjectRequest(_carryableSpawnOffset, _guidUnion.Guid.ToString());
                        }
                    }
                }
                GUILayout.Space(3f);
                
                // Each row draws its own copy of the shared warp and depleted toggles.
                if (warpIn)  GUILayout.Label("Warp"); 
                warpIn = GUILayout.Toggle(warpIn, warpIn ? "On" : "Off");
                GUILayout.Space(3f);
                
                if (spawnDepleted)  GUILayout.Label("Depleted");
                spawnDepleted = GUILayout.Toggle(spawnDepleted, spawnDepleted ? "On" : "Off");
                GUILayout.Space(3f);
                
                DebugGUILayout.EndHorizontal();
            }
        }
    }
}
