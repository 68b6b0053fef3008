/*
 * Base for ping finders that depend on the cell module the local player is in.
 */
using SYSALIN.Ship.Modules;
using Gameplay.Carryables;
using System;
using UnityEngine;

namespace UI.Ping
{
    [Serializable]
    public abstract class SeatedInModulePing : PingTargetFinder
    {
        public CellModule GetCurrentSeatedModule()
        {
            CellModule cellModule = null;

            // A carrier inside a module's trigger wins without any seated check. Otherwise the
            // local actor's parent chain must hold a TriggerCellModule whose module exists and is
            // seated. If neither holds, the result is null.
            if (CarryableController.Instance.carrier.TryGetComponentInParent(out ITrigger_CellModule cm))
            {
                cellModule = cm.MyModule;
            }
            else if (LocalPlayerManager.Instance.FirstLocalActor.transform.parent.TryGetComponentInParent(out TriggerCellModule tcm) && tcm.MyModule && tcm.MyModule.isSeated)
            {
                cellModule = tcm.MyModule;
            }

            return cellModule;
        }
    }
}
