using System;
using SYSALIN.Client.UI;
using SYSALIN.Game;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Marker action holding a description for the game end; Invoke itself does nothing.
    /// </summary>
    [Serializable]
    public class EndGame : AbstractScenarioClassifierAction
    {
        [SerializeField]
        public string Description;
        
        public override string ToString()
        {
            return $"<b>End Game :</b> {Description}";
        }

        /// <summary>
        /// Validation only asks the owner for its result asset, and is skipped when there is no
        /// owner.
        /// </summary>
        public override void Validate()
        {
            Owner?.GetResultAsset();
        }

        public EndGame(string description)
        {
            // A null description is allowed but warned about, since it is shown to players.
            if (description == null) Debug.LogWarning("Ending a game with no description is poor UX - please update the EndGame action in the scenario");
            this.Description = description;
        }
        
        public override void Invoke(Classifier.ClassifierContext context) { }
    }
}
