/*
 * A scenario action that changes one reading of an Atmosphere in the scene, either adding
 * targetValue to it or replacing it with targetValue. Invoke is the entry point: it stops unless
 * the context sector is a GameSessionSector, fills the _atmosphere field on first use with a scene
 * search, and then hands off to ApplyAtmosphereAction. ApplyAtmosphereAction picks the
 * temperature, oxygen percentage or pressure property with two nested switches on targetMode and
 * targetType. It uses _atmosphere with no null check, so it must run after Invoke or after the
 * field has been assigned.
 */
using System;
using Gameplay.Atmosphere;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
 
    
    [Serializable]
    public class AtmosphereAction : AbstractScenarioClassifierAction
    {
        [Serializable]
        public enum AtmosphereActionOperator : byte
        {
            Add,
            Set
        }
        
        [Serializable]
        public enum AtmosphereActionType : byte
        {
            Temperature,
            Oxygen,
            Pressure
        }

        [SerializeField]
        public AtmosphereActionOperator targetMode;

        [SerializeField]
        public AtmosphereActionType targetType;

        [SerializeField]
        public float targetValue;
        
        /// <summary>
        /// Once this field is set, either by Invoke's search or by assignment, the scene is not
        /// searched again.
        /// </summary>
        public Atmosphere _atmosphere;

        /// <summary>
        /// Only runs when the current sector is a GameSessionSector; the change goes to the
        /// atmosphere in play (the ship's), found once.
        /// </summary>
        public override void Invoke(Classifier.ClassifierContext context)
        {
            var gameSessionSector = context.CurrentSector as GameSessionSector;
            if (gameSessionSector == null)
            {
                return;
            }
            if (_atmosphere == null)
                _atmosphere = UnityEngine.Object.FindObjectOfType<Atmosphere>();
            // With no Atmosphere in the scene, the action does nothing.
            if (_atmosphere == null)
                return;
            ApplyAtmosphereAction();
        }

        public void ApplyAtmosphereAction()
        {
            switch (targetMode)
            {
                case AtmosphereActionOperator.Add:
                    switch (targetType)
                    {
                        case AtmosphereActionType.Temperature:
                            // Add accepts negative values to lower a reading: 290 plus a
                            // targetValue of -20 gives 270. This method applies no clamping.
                            _atmosphere.Temperature += targetValue;
                            break;

                        case AtmosphereActionType.Oxygen:
                            _atmosphere.OxygenPercentage += targetValue;
                            break;

                        case AtmosphereActionType.Pressure:
                            _atmosphere.Pressure += targetValue;
                            break;
                    }
                    break;
                case AtmosphereActionOperator.Set:
                    switch (targetType)
                    {
                        case AtmosphereActionType.Temperature:
                            // Set ignores the current reading completely.
                            _atmosphere.Temperature = targetValue;
                            break;

                        case AtmosphereActionType.Oxygen:
                            _atmosphere.OxygenPercentage = targetValue;
                            break;

                        case AtmosphereActionType.Pressure:
                            _atmosphere.Pressure = targetValue;
                            break;
                    }
                    break;
            }
        }
    }
}
