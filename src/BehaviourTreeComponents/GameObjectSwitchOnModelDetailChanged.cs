/*
 * Shows exactly one of three model variants based on _currentLevel. This node never reads a
 * setting itself, because ReadSettingLevel is not overridden. The level is whatever a parent
 * setting node copied in before calling Trigger.
 */
using UnityEngine;

namespace BehaviourTreeComponents
{
    public class GameObjectSwitchOnModelDetailChanged : TriggerIfSettingChanged
    {
        [SerializeField]
        public GameObject highQualityTarget;

        [SerializeField]
        public GameObject midQualityTarget;
        
        [SerializeField]
        public GameObject lowQualityTarget;

        public override BehaviourResult Trigger(BehaviourTreeBase source)
        {
            lowQualityTarget.SetActive(false);
            midQualityTarget.SetActive(false);
            highQualityTarget.SetActive(false);
            
            // Levels 0 and 1 both pick the high variant. Any value other than 0, 1 or 2 falls
            // through to low.
            if (_currentLevel == 0 || _currentLevel == 1)
            {
                highQualityTarget.SetActive(true);
                return BehaviourResult.Success;
            }
            
            if (_currentLevel == 2)
            {
                midQualityTarget.SetActive(true);
                return BehaviourResult.Success;
            }
            
            // _currentLevel == 3
            lowQualityTarget.SetActive(true);
            return BehaviourResult.Success;
        }
    }
}
