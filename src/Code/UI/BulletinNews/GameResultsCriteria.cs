/*
 * Conditions a game result can be tested against, each with a short action label. One compares the
 * played objective and another the played solar system, both by reference. The quest one returns
 * its serialized isVictory value. GetFilteredTypeList finds concrete criteria types by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client;
using SYSALIN.Game.Scenarios;
using Code.Gameplay;
using Code.Utilities.Attributes;
using UnityEngine;

namespace Code.UI.BulletinNews
{
    [Serializable]
    public abstract class GameResultsCriteria
    {
        public abstract string ActionText();
        public abstract bool IsCriteriaMet(GameResults gameResults);
        
        public static IEnumerable<Type> GetFilteredTypeList()
        {
            // Only the assembly that declares GameResultsCriteria is scanned. IsAssignableFrom
            // also matches the base class itself, which the abstract filter removes.
            var q = typeof(GameResultsCriteria).Assembly.GetTypes()
                .Where(x => !x.IsAbstract)                                    // Excludes BaseClass
                .Where(x => !x.IsGenericTypeDefinition)                       // Excludes C<>
                .Where(x => typeof(GameResultsCriteria).IsAssignableFrom(x)); // Excludes classes not inheriting from BaseClass
                
            // The query is lazy, so the assembly is scanned again on each enumeration.
            return q;
        }
    }
    
    [Serializable]
    public class QuestWonCriteria : GameResultsCriteria
    {
        [BoolToggleButtons("Victory", "Defeat")]
        [SerializeField] 
        public bool isVictory = false;
        
        public override string ActionText()
        {
            return "Win quest";
        }

        public override bool IsCriteriaMet(GameResults gameResults)
        {
            return isVictory;
        }
    }

    [Serializable]
    public class ObjectivePlayedCriteria : GameResultsCriteria
    {
        [SerializeField] 
        public SYSALIN.Game.Scenarios.ObjectiveData targetObjectiveData;
        
        public override string ActionText()
        {
            return "Play objective";
        }

        public override bool IsCriteriaMet(GameResults gameResults)
        {
            // UnityEngine.Object equality compares asset references, so a null target matches
            // results that have no objective data.
            return gameResults.objectiveData == targetObjectiveData;
        }
    }
    
    [Serializable]
    public class SolarSystemPlayedCriteria : GameResultsCriteria
    {
        [SerializeField] 
        public SolarSystem targetSolarSystem;
        
        public override string ActionText()
        {
            return "Complete Scenario";
        }

        public override bool IsCriteriaMet(GameResults gameResults)
        {
            // Compares solar system assets by reference; a null target matches results with no
            // solar system.
            return gameResults.solarSystemData == targetSolarSystem;
        }
    }
}
