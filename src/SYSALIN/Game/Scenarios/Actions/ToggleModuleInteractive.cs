/*
 * Switches interaction on or off for every ModuleInteractionUtility under the referenced cell
 * module, including inactive ones.
 */
using SYSALIN.Client.Utils;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [System.Serializable]
    public class ToggleModuleInteractive : AbstractScenarioClassifierAction
    {
        #region Inspector
        [SerializeField] public CsObjectReference moduleTarget;
        [BoolToggleButtons("Interactive", "Not Interactive")]
        [SerializeField] public bool targetState;
        [BoolToggleButtons("Include Enhancements", "Exclude Enhancements")]
        [SerializeField] public bool includeEnhancements;
        #endregion Inspector
        
        #region IClassifierAction
        public override void Invoke(Classifier.ClassifierContext context)
        {
            // Does nothing when the reference or its cell module is missing.
            if (moduleTarget == null || moduleTarget.cellModule == null)
                return;

            foreach (var moduleInteractionUtil in moduleTarget.cellModule.gameObject.GetComponentsInChildren<ModuleInteractionUtility>(true))
                if (moduleInteractionUtil?.targetBlock == null)
                {
                    // Utilities without a target block only get their module and crew highlighting
                    // set to targetState; those with one have interaction itself enabled or
                    // disabled.
                    moduleInteractionUtil?.SetHighlightedForModules(targetState);
                    moduleInteractionUtil?.SetHighlightedForCrew(targetState);
                }
                else
                    moduleInteractionUtil.SetInteractionEnabled(targetState);
        }
        #endregion IClassifierAction
    }
}
