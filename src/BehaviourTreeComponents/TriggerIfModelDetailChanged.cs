/*
 * Keeps _currentLevel equal to the model detail setting. Trigger reports success in every case.
 */
using UnityEngine;

namespace BehaviourTreeComponents
{
    public class TriggerIfModelDetailChanged : TriggerIfSettingChanged
    {
        public override BehaviourResult Trigger(BehaviourTreeBase source)
        {
            QualityConfiguration configuration = ClientSettings.Instance.CurrentSettings;

            int currentModelSettingLevel = configuration.qualitySettings.modelDetailSetting;

            if (_currentLevel == currentModelSettingLevel) return BehaviourResult.Success;

            _currentLevel = currentModelSettingLevel;

            return BehaviourResult.Success;
        }

        public override void ReadSettingLevel()
        {
            // Trigger stores the model setting, so TriggerBehaviourTargets then copies this level
            // to its child detail nodes.
            Trigger(this);
        }
    }
}
