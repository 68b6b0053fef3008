/*
 * Decides whether a module may be built in a given socket and returns a ConstructResult code, with
 * None meaning nothing blocks it. The BuildBox overload checks the previewed prefab against the
 * socket's occupancy and wall constraint and the per-type build limit, then hands off to the
 * CellModule overload. That overload runs fit, footprint, territory, gate spacing, wall,
 * obstruction, hull size and cluster checks in a fixed order, so the first check that fails
 * chooses the result. CannotBuildMoreOfType and WallInVolume are shared by both paths, and
 * GirdPositionsAreAdjacent tests whether two grid cells share a face.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Game.Scenarios;
using SYSALIN.Ship.Object;
using SYSALIN.Game.Configuration;
using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// Functionality regarding the placement of modules.
    /// </summary>
    public static class ConstructModule
    {
        public static ConstructResult CanPlaceModule(BuildBox buildBox, BuildSocket socket)
        {
            var buildBoxValue = buildBox.PreviewModuleType.Value;
            var selectedModuleConstraint = socket.Constraint;
            // Unity's implicit bool conversion is true when the component exists, so boxIsWall
            // holds for prefabs that carry either a gate or a wall component.
            var boxIsWall = buildBoxValue.GetComponent<GateModuleCell>() || buildBoxValue.GetComponent<WallModuleCellBase>();

            // A wall socket rejects a non-wall box, and the code reports this with the same result
            // as an occupied socket.
            var socketContainUnneccesaryBox = selectedModuleConstraint == ModuleCellConstraint.Wall && !boxIsWall;

            if (socket.HasCellModule || socketContainUnneccesaryBox)
                return ConstructResult.CellModule_FullSocket;

            var cellModule = buildBox.PreviewModuleType.Value.GetComponent<CellModule>();
            var buildingConstraints = socket.ConsolidatedHull.BoundScenario.BuildingConstraints;
            // A prefab with no CellModule component gets None from this overload, because none of
            // the later checks run for it.
            if (cellModule)
            {
                // The type limit is checked here and again inside the CellModule overload, which
                // gives the same answer for the same constraints.
                if (CannotBuildMoreOfType(cellModule.GetType(), buildingConstraints))
                {
                    return ConstructResult.CellModule_BuildLimitReached;
                }

                return CanPlaceModule(cellModule, socket, buildBox);
            }

            return ConstructResult.None;
        }

        public static ConstructResult CanPlaceModule(CellModule modulePrefab, BuildSocket socket, BuildBox buildBox = null)
        {
            var moduleConstraint = socket.Constraint;
            var cellModuleGameObject = modulePrefab.GetComponent<CellModule>();

            var gateModeuleCell = (cellModuleGameObject is GateModuleCell);
            var wallModuleCellBase = (cellModuleGameObject is WallModuleCellBase);
            var isWallModule = wallModuleCellBase || gateModeuleCell;

            // && binds tighter than ||, so placement fits only in two cases: a wall socket with a
            // wall or gate module, or a cell socket with any other module. For example, a gate in
            // a Cell socket fails.
            var isFitPlacement = moduleConstraint == ModuleCellConstraint.Wall && isWallModule
                            || moduleConstraint == ModuleCellConstraint.Cell && !isWallModule;

            if (!isFitPlacement)
                return ConstructResult.CellModuleConstraint_NotMet;

            var multiCellModule = cellModuleGameObject as MultiCellModule;
            // For single-cell modules the list stays null and the footprint counts as valid; the
            // list is only walked when moduleOccupyingMultipleSockets is true.
            IList<BuildSocket> multiCellSockets = multiCellModule != null
                ? multiCellModule.GetPotentialMultiCellSockets(socket)
                : null;
            bool moduleOccupyingMultipleSockets = multiCellModule != null;
            bool validMultiCellSockets = !moduleOccupyingMultipleSockets || multiCellModule.IsValidMultiCellPlacements(multiCellSockets);

            var consolidatedHull = socket.ConsolidatedHull;
            // The socket's grid cell is what WallInVolume checks later for walls or gates already
            // present.
            var placementCellGridPosition = consolidatedHull.grid.WorldToCell(socket.transform.position);
            // This distance from the hull's origin is only used when placement is invalid, to
            // choose OutsideSphere over the other failure codes.
            float discFromHull = Vector3.Distance(consolidatedHull.transform.position, socket.transform.position);
            var buildingConstraints = consolidatedHull.BoundScenario.BuildingConstraints;

            var factionType = PlayerData.Instance.FactionType;
            var buildMature = buildingConstraints.BuildMature;
            var buildingConstraint = PlayerData.Instance.GetMyPlayerBuildConstraint(factionType);
            bool cannotBuildMoreOfType = CannotBuildMoreOfType(cellModuleGameObject.GetType(), buildingConstraints);

            // Being closer than BuildMature to the grid origin blocks placement; the socket's
            // world position is compared against the grid's world position.
            bool structUnderNeutralTerritoryHullMature = Vector3.Distance(socket.transform.position, consolidatedHull.grid.transform.position) < buildMature;
            // Building is allowed only where the scenario's selected resource body type equals the
            // body type in the local player's faction build constraint.
            bool structBuildingAtMyTerritory = consolidatedHull.BoundScenario.SelectedResourceWidget.RezWidgetData.bodyTypeData == buildingConstraint.BodyTypeData;

            bool isGate = cellModuleGameObject is GateModuleCell;
            bool gateProximityCondition = false;
            // Gates are rejected when any adjacent position within maxClusterProximity in world
            // units already holds a wall or gate module; positions with no cell, or with a cell
            // that is not a CellModule, are skipped.
            if (isGate)
            {
                var gateCell = cellModuleGameObject as GateModuleCell;
                float distanceThreshold = gateCell.data.maxClusterProximity;

                // Check each adjacent position of the current socket
                foreach (var position in socket.AdjacentPositions)
                {
                    var targetPositionPos = consolidatedHull.grid.CellToWorld(position);
                    float distance = Vector3.Distance(socket.transform.position, targetPositionPos);

                    // Check if within distance threshold
                    if (distance <= distanceThreshold)
                    {
                        var cellExits = consolidatedHull.cellDictionary.TryGetValue(position, out var cell);

                        if (!cellExits || (cell is not CellModule))
                            continue;
                        
                        var isGateModuleCell = cell is GateModuleCell;
                        var isWallModuleCellBase = cell is WallModuleCellBase;

                        var isModuleWallOrGate = isGateModuleCell || isWallModuleCellBase;
                        // Check if the position has a cell linked to the wall grid
                        if (cellExits && isModuleWallOrGate)
                        {
                            gateProximityCondition = true; // Invalid placement due to proximity to another gate
                            break;
                        }
                    }
                }
            }

            // Only the footprint and the type limit gate this block; every check below returns a
            // specific code, and their order decides which one is reported when several fail.
            var placementValid = validMultiCellSockets && !cannotBuildMoreOfType;
            if (placementValid)
            {
                bool cellUnderNonFriendlyTerritoryAndWithinMature = structUnderNeutralTerritoryHullMature;
                if (cellUnderNonFriendlyTerritoryAndWithinMature)
                {
                    Debug.Log("SocketUnderNonFriendlyTerritory");
                    return ConstructResult.SocketUnderNonFriendlyTerritory;
                }

                if (!structBuildingAtMyTerritory)
                {
                    Debug.Log("OnlyMyBodyTypeConstruct");
                    return ConstructResult.OnlyMyBodyTypeConstruct;
                }

                if (gateProximityCondition)
                {
                    Debug.Log("GateTooCloseToAnotherGate");
                    return ConstructResult.GateTooCloseToAnotherGate;
                }

                if (moduleOccupyingMultipleSockets)
                {
                    Debug.Log("FullMultiSocket");

                    // Each extra socket of a multi-cell module must be empty and free of physics
                    // obstruction, and the first one that is not returns
                    // CellModule_FullMultiSocket.
                    foreach (var multiSocket in multiCellSockets)
                    {
                        if (multiSocket.HasCellModule || ConstructUtil.AnyObjectObstructsVolume(multiSocket, buildBox))
                        {
                            return ConstructResult.CellModule_FullMultiSocket;
                        }
                    }
                }

                // Walls, gates, cloaks and Pandora modules fail when a wall or gate already sits
                // in the socket's cell. Otherwise any module, including these, goes on to the
                // physics obstruction test, which reports CellModuleConstraint_NotMet.
                if ((cellModuleGameObject is WallModuleCellBase or GateModuleCell) && WallInVolume(new List<Vector3Int> { placementCellGridPosition }, consolidatedHull))
                {
                    Debug.LogError("WallInTheWay");
                    return ConstructResult.SocketHasWall_InTheWay;
                }
                else if (cellModuleGameObject is (CloakModuleCell or PandoraModuleCell)
                        && WallInVolume(new List<Vector3Int> { placementCellGridPosition }, consolidatedHull))
                {
                    Debug.LogError("WallInTheWay");
                    return ConstructResult.SocketHasWall_InTheWay;
                }
                // ***Special considerations for ConstructUtil since they involve obstructions
                else
                {
                    if (ConstructUtil.AnyObjectObstructsVolume(socket, buildBox))
                    {
                        Debug.LogError("AnyObjectObstructsVolume");
                        return ConstructResult.CellModuleConstraint_NotMet;
                    }
                }

                if (!isWallModule && cellModuleGameObject is not ShieldModuleCell)
                {
                    int cachedInteriorCellCount = consolidatedHull != null ? consolidatedHull.CachedInteriorCellCount : 0;

                    // Outside tutorials a hull may hold at most 249 interior cells after
                    // placement: with 248 cached, 248+1 = 249 passes, while with 249 cached, 250
                    // >= 250 returns HullTooLarge. Walls, gates and shields are exempt.
                    if (consolidatedHull.BoundScenario.ScenarioDataType != ScenarioDataType.Tutorial &&
                        cachedInteriorCellCount + 1 >= 250)
                    {
                        return ConstructResult.HullTooLarge;
                    }
                }

                var hull = socket.ConsolidatedHull;
                if (hull != null)
                {
                    var cachedClusterCount = hull != null ? hull.CachedClusterCount : 0;

                    // With MaxClusterAmount 3, a hull that already has 3 clusters is refused with
                    // CellModule_BuildLimitReached.
                    if (cachedClusterCount >= buildingConstraints.MaxClusterAmount)
                    {
                        return ConstructResult.CellModule_BuildLimitReached;
                    }
                }
            }
            else if (discFromHull > consolidatedHull.DiscRadius)
                return ConstructResult.OutsideSphere;
            else
                return cannotBuildMoreOfType ? ConstructResult.CellModule_BuildLimitReached : ConstructResult.InvalidPlacement;

            return ConstructResult.None;
        }

        /// <summary>
        /// Null constraints mean no limit. The first entry for the type that would be exceeded
        /// decides: with a maximum of 4 and 4 built, 4+1 &gt; 4 is true, so nothing more can be
        /// built. Types named PandoraModuleCell, WallModuleCell or GateModuleCell are exempt by
        /// name.
        /// </summary>
        public static bool CannotBuildMoreOfType(Type moduleType, BuildingConstraints constraints)
        {
            if (constraints == null)
                return false;

            foreach (var moduleConstraint in constraints.ModuleConstraints)
            {
                if (moduleConstraint.Type == moduleType &&
                    moduleConstraint.NumberBuiltInScene + 1 > moduleConstraint.MaxAmtPerScenario)
                {
                    if (moduleType.Name == "PandoraModuleCell" || moduleType.Name == "WallModuleCell" || moduleType.Name == "GateModuleCell")
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// True as soon as any listed grid position holds a wall or gate cell; an empty list or
        /// positions with no cell give false.
        /// </summary>
        public static bool WallInVolume(List<Vector3Int> volumeGridPositions, ShipHull hull)
        {

            for (int i = 0; i < volumeGridPositions.Count; i++)
            {
                if (hull.cellDictionary.TryGetValue(volumeGridPositions[i], out ModuleCellBase cell))
                {
                    if (cell is WallModuleCellBase or GateModuleCell)
                        return true;
                }
            }

            return false;
        }

        public static bool GirdPositionsAreAdjacent(Vector3Int a, Vector3Int b)
        {
            var offset = a - b;
            var manhattanDistance = Mathf.Abs(offset.x) + Mathf.Abs(offset.y) + Mathf.Abs(offset.z);
            // Only face neighbours count: (0,0,0) and (1,0,0) give 1 and true, (1,1,0) gives 2 and
            // false, and identical positions give 0 and false.
            return manhattanDistance == 1;
        }
    }
}
