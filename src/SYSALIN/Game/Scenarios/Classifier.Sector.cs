using System;
using Newtonsoft.Json;
using SYSALIN.Game.Scenarios.Actions;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Runtime classifiers made from a classifier asset for one sector.
    /// </summary>
    public partial class Classifier
    {
        /// <summary>The sector a runtime classifier was made for; null for an authored one.</summary>
        [NonSerialized, JsonIgnore]
        public GameSessionSector Sector;

        public Classifier()
        {
        }

        /// <summary>
        /// A fresh, inactive classifier for the sector, owned by the data and set up like the data's
        /// authored classifier (conditions shared, actions in a new array).
        /// </summary>
        public Classifier(ClassifierData data, GameSessionSector sector)
        {
            ClassifierOwner = data;
            Sector = sector;
            var authored = data.classifier;
            if (authored == null)
                return;

            Id = authored.Id;
            startActive = authored.startActive;
            DeactivateUponCompletion = authored.DeactivateUponCompletion;
            DeactivateWithObjective = authored.DeactivateWithObjective;
            TriggerCondition = authored.TriggerCondition;
            DeactivationCondition = authored.DeactivationCondition;
            Actions = authored.Actions == null ? null : (AbstractScenarioClassifierAction[])authored.Actions.Clone();
        }
    }
}
