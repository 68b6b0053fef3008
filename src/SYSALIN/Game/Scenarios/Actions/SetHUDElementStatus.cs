/*
 * Enables or disables HUD elements on the main HUD reached through GameScenarioManager, either for
 * one chosen category or for every member of EHUDElement.
 */
using Code.Utilities.Attributes;
using UI.MainHUD;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [System.Serializable]
    public class SetHUDElementStatus : AbstractScenarioClassifierAction
    {
        #region Inspector
        [BoolToggleButtons("All Elements", "Specific Category")]
        [SerializeField] public bool setAllElements;
        [SerializeField] public EHUDElement elementCategory;
        [BoolToggleButtons("Enabled", "Disabled")]
        [SerializeField] public bool status;
        #endregion Inspector    

        #region IClassifierAction
        public override void Invoke(Classifier.ClassifierContext context)
        {
            // The chosen category is always toggled first; the all-elements pass runs only when
            // setAllElements is true, and otherwise the category is set once more through
            // ChangeHUDElementActivationState.
            GameScenarioManager.Instance.UI
                .MainHUD
                .ToggleHUDElementActivation(elementCategory,status);

            ChangeAllHUDElementStatuses();
            if (!setAllElements)
                ChangeHUDElementActivationState((int)elementCategory);
        }

        public override void Validate()
        {
            base.Validate();

            if (!IsSceneObjectValid(GameScenarioManager.Instance))
                return;
        }
        #endregion IClassifierAction

        public void ChangeAllHUDElementStatuses()
        {
            if (!setAllElements)
                return;

            // Loop index i is cast straight to EHUDElement, so this reaches each member only if
            // the enum values run from 0 to count minus one.
            for (int i = 0; i < System.Enum.GetNames(typeof(EHUDElement)).Length; i++)
                ChangeHUDElementActivationState(i);
        }

        public void ChangeHUDElementActivationState(int element)
        {
            GameScenarioManager.Instance.UI.MainHUD.ToggleHUDElementActivation((EHUDElement)element, status);
        }
    }
}
