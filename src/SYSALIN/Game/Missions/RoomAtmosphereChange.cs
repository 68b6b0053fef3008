using System;
using Gameplay.Atmosphere;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Notes: we want to keep track, from an engine standpoint, if the air
    /// of a room has the pressure, oxygen, temp, radiation etc that is targeted by the level designer.
    ///
    /// This requires a measurement or bound (above, below, at) the value for a room. For example a room might be required to be
    /// Above a certain pressure, or As close to a certain temperature as possible.
    ///
    /// When all rooms have their targets met then the mission it complete.
    ///
    /// ROOMS AREN'T LISTENABLE YET - THEREFORE WE ARE GOING TO POLL THE OBJECTS
    /// </summary>

    [Obsolete("Doesn't work. Would be nice if it did.")]
    [Serializable]
    public class RoomAtmosphereChange : MissionBehaviour
    {

        /// <summary>
        /// Which atmospheric quantity of the room is compared against targetValue.
        /// </summary>
        [Serializable]
        public enum AtmosphereType
        {
            Oxygen,
            Pressure,
            Temperature,
            Radiation
        }

        /// <summary>
        /// How the room value relates to targetValue: above, equal or below.
        /// </summary>
        [Serializable]
        public enum MeasurementType
        {
            Above,
            Exactly,
            Below
        }

        #region Parameters

        [SerializeField] public Room targetRoom;

        [SerializeField] public AtmosphereType atmosphereType;

        [SerializeField] public MeasurementType measurementType;

        /// <summary>
        /// Integer target for the chosen quantity, compared in the way the measurement type sets.
        /// </summary>
        [SerializeField] public int targetValue;

        #endregion

        #region Methods

        public override void Run()
        {
            // Applies a filter to the target room at strength 100 for every global variable, using
            // the variable value's string form as the filter name.
            foreach (var data in globalVariables){
                AtmosphereManager.ApplyFilterToRoom(targetRoom,data.value.ToString(), 100);
            }
        }

        /// <summary>
        /// Handler for room changes; the arguments are ignored and the full check runs.
        /// </summary>
        public void OnRoomAtmosphereChanged(Room room, float value)
        {
            CheckCompletionState();
        }

        #endregion
    }
}
