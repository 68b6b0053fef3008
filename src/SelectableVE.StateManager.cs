using System;
using UnityEngine.UIElements;

public partial class SelectableVE
{
    /// <summary>
    /// Shows the hover style on the element it is attached to while the pointer is over it.
    /// </summary>
    public StateManipulator stateManager;

    /// <summary>
    /// Starts a delayed UI event on this element.
    /// </summary>
    public UIEventQueue New => new UIEventQueue(this);

    public void Initialize()
    {
        stateManager = new StateManipulator();
        this.AddManipulator(stateManager);
    }

    /// <summary>
    /// The hover look of a selectable item, moved between elements by Select and Unselect.
    /// </summary>
    public class StateManipulator : Manipulator
    {
        public override void RegisterCallbacksOnTarget()
        {
            target.RegisterCallback<PointerEnterEvent>(OnEnter);
            target.RegisterCallback<PointerLeaveEvent>(OnLeave);
        }

        public override void UnregisterCallbacksFromTarget()
        {
            target.UnregisterCallback<PointerEnterEvent>(OnEnter);
            target.UnregisterCallback<PointerLeaveEvent>(OnLeave);
            target.RemoveFromClassList(HOVER_STYLE);
        }

        private void OnEnter(PointerEnterEvent evt) => target?.AddToClassList(HOVER_STYLE);

        private void OnLeave(PointerLeaveEvent evt) => target?.RemoveFromClassList(HOVER_STYLE);
    }

    /// <summary>
    /// A UI event handed to the action of a delayed UI event.
    /// </summary>
    public class UIEvent
    {
    }

    public sealed class UIEventQueue
    {
        private readonly VisualElement _owner;

        public UIEventQueue(VisualElement owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// An event of type T that fires delaySeconds from now, once its action is given.
        /// </summary>
        public DelayedUIEvent<T> Add<T>(float delaySeconds) where T : UIEvent, new() => new DelayedUIEvent<T>(_owner, delaySeconds);
    }

    public sealed class DelayedUIEvent<T> where T : UIEvent, new()
    {
        private readonly VisualElement _owner;
        private readonly float _delaySeconds;

        public DelayedUIEvent(VisualElement owner, float delaySeconds)
        {
            _owner = owner;
            _delaySeconds = delaySeconds;
        }

        public void Then(Action<T> action)
        {
            _owner.schedule.Execute(() => action(new T())).StartingIn((long)(_delaySeconds * 1000f));
        }
    }
}
