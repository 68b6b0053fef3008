/*
 * Re-checks progress whenever a cell module is added to or removed from the local player's
 * spacecraft. It holds the required module type and a canLoseProgress flag as settings.
 */
using SYSALIN.Client.Utils;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using Code.Utilities.Attributes;
using UnityEngine;

public class PlayerMetricInstalledModule : PlayerMetric
{
    [Tooltip("The module type that need to be installed for this metric to be completed.")]
    [SerializeField]
    public CsObjectReference requiredModuleType;

    [SerializeField] public bool canLoseProgress;

    public override void OnLoad()
    {
        // Both events go to the same handler; each is removed before being added, so repeated
        // loads leave one subscription per event.
        PlayerSpaceCraft.Local.CellModuleCollection.OnCellModuleAdded -= ModuleChanged;
        PlayerSpaceCraft.Local.CellModuleCollection.OnCellModuleAdded += ModuleChanged;
        PlayerSpaceCraft.Local.CellModuleCollection.OnCellModuleRemoved -= ModuleChanged;
        PlayerSpaceCraft.Local.CellModuleCollection.OnCellModuleRemoved += ModuleChanged;
    }

    public override void OnUnload()
    {
        PlayerSpaceCraft.Local.CellModuleCollection.OnCellModuleAdded -= ModuleChanged;
        PlayerSpaceCraft.Local.CellModuleCollection.OnCellModuleRemoved -= ModuleChanged;
    }

    /// <summary>
    /// The ship and module arguments are not used, so adds and removes both lead to the same
    /// CheckProgress call.
    /// </summary>
    public void ModuleChanged(ISpaceCraft spaceShip, CellModule __)
    {
        CheckProgress();
    }
}
