/*
 * Shows exactly one of three VFX variants based on _currentLevel. When this node drives the
 * triggering itself, ReadSettingLevel takes the level from the VFX detail setting. When it is the
 * target of another setting node, that node overwrites _currentLevel first, and Trigger uses the
 * copied level without re-reading.
 */
using UnityEngine;

namespace BehaviourTreeComponents
{
    public class GameObjectSwitchOnVFXDetailChanged : TriggerIfSettingChanged
    {
        [SerializeField]
        public GameObject highQualityTarget;

        [SerializeField]
        public GameObject midQualityTarget;
        
        [SerializeField]
        public GameObject lowQualityTarget;

        public override BehaviourResult Trigger(BehaviourTreeBase source)
        {
            // All three are switched off first, so the branches below only need to switch one on.
            lowQualityTarget.SetActive(false);
            midQualityTarget.SetActive(false);
            highQualityTarget.SetActive(false);
            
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

        public override void ReadSettingLevel()
        {
            // Called at the start of TriggerBehaviourTargets, before the level is handed on to
            // child detail nodes.
            _currentLevel = ClientSettings.Instance.CurrentSettings.qualitySettings.vfxDetailSetting;
        }
    }
}
