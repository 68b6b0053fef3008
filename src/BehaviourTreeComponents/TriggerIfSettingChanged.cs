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

        public void TriggerBehaviourTargets()
        {
            foreach (BehaviourTreeBase target in triggerTargets)
            {
                target.Trigger(this);
            }
        }

        public IEnumerator AttachToEvent()
        {
            // Waits for the end of the current frame before registering the handler.
            yield return new WaitForEndOfFrame();

            EventHandler.RegisterEvent(ClientSettings.graphicsOptionsChangedEvent, OnSettingsChanged);
        }
    }
}
