using System.Collections.Generic;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Utils;
using UnityEngine;

namespace SYSALIN.Client.UI.Terminals.TacticalMap
{
    /// <summary>
    /// The space objects that the tactical map shows, added and removed as the sector's objects
    /// come and go. While enabled it owns the sector object listener that follows the sector
    /// entered, and drops it when disabled.
    /// </summary>
    public class UISpaceObjectsManager : MonoBehaviour
    {
        public static readonly List<IBaseObject> Objects = new List<IBaseObject>();

        public SectorObjectListener listener;

        public static void AddObject(IBaseObject baseObject)
        {
            if (baseObject != null && !Objects.Contains(baseObject))
            {
                Objects.Add(baseObject);
            }
        }

        public static void RemoveObject(IBaseObject baseObject)
        {
            Objects.Remove(baseObject);
        }

        public void OnEnable()
        {
            listener = new SectorObjectListener();
            SectorController.OnSectorEntered += listener.OnSectorEntered;
            SectorController.OnSectorExited += listener.OnSectorExited;
            GameLoopStateMachineController.OnLocalGameStateChanged += listener.OnLocalGameStateChanged;
            if (SectorController.CurrentSector != null)
            {
                listener.OnSectorEntered(SectorController.CurrentSector);
            }
        }

        public void OnDisable()
        {
            if (listener == null)
            {
                return;
            }
            SectorController.OnSectorEntered -= listener.OnSectorEntered;
            SectorController.OnSectorExited -= listener.OnSectorExited;
            GameLoopStateMachineController.OnLocalGameStateChanged -= listener.OnLocalGameStateChanged;
            if (listener.sector != null)
            {
                listener.OnSectorExited(listener.sector);
            }
            listener.Dispose();
            listener = null;
            Objects.Clear();
        }
    }
}
