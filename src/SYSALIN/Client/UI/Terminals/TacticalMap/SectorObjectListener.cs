/*
 * Relays object added and removed events of the entered sector to UISpaceObjectsManager.
 * OnSectorEntered stores the sector and subscribes cached handlers through events whose accessors
 * forward to sector.Objects; OnSectorExited removes those handlers and clears the fields.
 */
using System;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Utils;
using FMODUnity;

namespace SYSALIN.Client.UI.Terminals.TacticalMap
{
    public partial class SectorObjectListener : IDisposable
    {
        public GameSessionSector sector;
        
        /// <summary>
        /// The accessors dereference sector, so subscribing or unsubscribing while it is null
        /// throws NullReferenceException.
        /// </summary>
        public event Action<IBaseObject> ObjectAdded
        {
            add
            {
                sector.Objects.ObjectAdded += value;
            }
            remove
            {
                sector.Objects.ObjectAdded -= value;
            }
        }

        public event Action<IBaseObject> ObjectRemoved
        {
            add
            {
                sector.Objects.ObjectRemoved += value;
            }
            remove
            {
                sector.Objects.ObjectRemoved -= value;
            }
        }

        Action<IBaseObject> objectAddedHandler;
        Action<IBaseObject> objectRemovedHandler;

        public void OnLocalGameStateChanged(IState a, IState __)
        {
            OnGameStateChanged(a);
        }

        /// <summary>
        /// Exit the current sector before entering another: this overwrites sector and both handler
        /// fields, so earlier subscriptions could no longer be removed through this object.
        /// </summary>
        public void OnSectorEntered(GameSessionSector sector)
        {
            this.sector = sector;
            objectAddedHandler = OnSectorObjectAdded;
            objectRemovedHandler = OnSectorObjectRemoved;

            ObjectAdded += objectAddedHandler;
            ObjectRemoved += objectRemovedHandler;
        }

        public void OnSectorExited(GameSessionSector sector)
        {
            // Removal goes through this.sector, so it must run before the field is cleared below.
            ObjectAdded -= objectAddedHandler;
            ObjectRemoved -= objectRemovedHandler;

            objectAddedHandler = null;
            objectRemovedHandler = null;

            this.sector = null;
        }

        public void OnSectorObjectAdded(IBaseObject baseObject){
            UISpaceObjectsManager.AddObject(baseObject);
        }

        public void OnSectorObjectRemoved(IBaseObject orbitObject){
            UISpaceObjectsManager.RemoveObject(orbitObject);
        }

        public void Dispose()
        {
            DialogueManager.CleanupListener(this);
        }
    }
}
