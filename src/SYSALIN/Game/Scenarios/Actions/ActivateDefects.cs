/*
 * Scenario action that resolves the target reference as an ISpaceCraftPersistent and, for each
 * spacecraft that object reports for the context, activates defects on its outfit profile using
 * the configured amount and the override flag.
 */
using System;
using SYSALIN.Client.Utils;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public class ActivateDefects : AbstractScenarioClassifierAction
    {
        [SerializeField]
        public CsObjectReference target;
        
        [SerializeField]
        public int amount;

        [SerializeField]
        public bool overrideMaxDefectAmount;

        public override void Invoke(Classifier.ClassifierContext context)
        { 
            // The spacecraft list comes from the first object the reference resolves for this
            // context.
            foreach (var npcShipListener in target.GetFirstAsInterface<ISpaceCraftPersistent>(context).GetSpaceCrafts(context))
            {
                var data = npcShipListener.OutfitProfile;
                data.ActivateDefects(amount, overrideMaxDefectAmount);
            }
            
        }
    }
}
