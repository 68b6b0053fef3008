using Code.Gameplay;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The objective as the astral map reads it: the sector holding it and that sector's system.
    /// </summary>
    public partial class Objective
    {
        /// <summary>
        /// Where an objective stands: its primary sector and that sector's main object.
        /// </summary>
        public class ObjectiveOwner
        {
            public Objective objective;

            public GameSessionSector sector => objective.primarySector;

            public GameObject gameObject => sector != null && sector.mainObject != null ? sector.mainObject.gameObject : null;
        }

        public ObjectiveOwner owner => new ObjectiveOwner { objective = this };

        public SolarSystem system => primarySector != null && primarySector.Definition != null ? primarySector.Definition.ParentSolarSystem : null;

        public bool GetState(ObjectiveState state) => State == state;
    }
}
