using System.Collections;
using Opsive.Shared.Events;
using UnityEngine;

namespace BehaviourTreeComponents
{
    /// <summary>
    /// Base for behaviours whose targets react to the graphics-options-changed event.
    /// </summary>
    public abstract class TriggerIfSettingChanged : BehaviourTreeBase
    {
        [SerializeField]
        public BehaviourTreeBase[] triggerTargets;
        
        public int _currentLevel;
        
        public Coroutine _startupCoroutine;

        public void OnEnable()
        {
            // Subscription is deferred to the end of the frame by AttachToEvent.
            _startupCoroutine = StartCoroutine(AttachToEvent());
        }

        public void OnDisable()
        {
            // Unsubscribes while disabled; the next OnEnable subscribes again.
            EventHandler.UnregisterEvent(ClientSettings.graphicsOptionsChangedEvent, OnSettingsChanged);
        }

        public void OnSettingsChanged()
        {
            TriggerBehaviourTargets();
        }

        /// <summary>
        /// Reads this node's level from the settings first; a detail node then hands its level on to
        /// the detail nodes it triggers.
        /// </summary>
        public void TriggerBehaviourTargets()
        {
            ReadSettingLevel();
            foreach (BehaviourTreeBase target in triggerTargets)
            {
                if (target is TriggerIfSettingChanged detailNode && target != this)
                {
                    detailNode._currentLevel = _currentLevel;
                }
                target.Trigger(this);
            }
        }

        /// <summary>
        /// Sets _currentLevel from the client's settings; a node that is handed its level keeps it.
        /// </summary>
        public virtual void ReadSettingLevel()
        {
        }

        public IEnumerator AttachToEvent()
        {
            // Waits for the end of the current frame before registering the handler.
            yield return new WaitForEndOfFrame();

            EventHandler.RegisterEvent(ClientSettings.graphicsOptionsChangedEvent, OnSettingsChanged);
        }
    }
}
