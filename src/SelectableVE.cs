/*
 * A selectable element that forwards clicks and pointer enter/leave to the OnClick and OnHover
 * actions. It moves the inherited stateManager manipulator between itself and a Selectable target
 * (itself or its first child) as it is selected or unselected. While TabBehavior is on, the
 * pointer handlers are registered on attach and removed on detach. The delegates are cached in
 * fields so that the same instances can be unregistered. USS classes mark the disabled,
 * unavailable and activated states.
 */
using System;
using UnityEngine;
using UnityEngine.UIElements;

public partial class SelectableVE : StateVE
{
    public bool TabBehavior
    {
        get => _tabBehavior;
        set
        {
            // Acts on the new value before storing it. Turning it off before anything was
            // registered is a no-op because of _registered.
            if (value)
            {
                RegisterEvents(this);
            }
            else
            {
                UnregisterEvents(this);
            }

            _tabBehavior = value;
        }
    }

    public const string SELECTED_STYLE = "selected";
    public const string HOVER_STYLE = "hover";
    public const string DISABLED_STYLE = "disabled";
    public const string UNAVAILABLE_STYLE = "unavailable";
    public const string ACTIVATED_STYLE = "activated";

    public bool UseFirstChildAsSelectable
    {
        get => _useFirstChildAsSelectable;
        set
        {
            _useFirstChildAsSelectable = value;

            // With no children yet, the first child is picked up by a delayed UIEvent; if still
            // empty then, this element itself is used.
            if (value)
            {
                if (childCount > 0)
                {
                    Selectable = this[0];
                }
                else
                {
                    New
                        .Add<UIEvent>(0.1f)
                        .Then((UIEvent e) => Selectable = childCount > 0 ? this[0] : this);
                }
            }
            else
            {
                Selectable = this;
            }
        }
    }

    public Action OnClick;
    public Action OnHover;
    public bool Selected, Hovered;
    public bool IsSelectable, Interrupted;
    /// <summary>
    /// The element that receives focus and the stateManager when selected.
    /// </summary>
    public VisualElement Selectable;
    public bool _tabBehavior, _useFirstChildAsSelectable;
    public EventCallback<ClickEvent> _clickEvent;
    public EventCallback<PointerEnterEvent> _pointerEnterEvent;
    public EventCallback<PointerLeaveEvent> _pointerLeaveEvent;
    /// <summary>
    /// Set on the first registration. UnregisterEvents returns early only before that point.
    /// </summary>
    public bool _registered;

    public SelectableVE()
    {
        Initialize();
        RegisterCallback<AttachToPanelEvent>(OnAttach);
        RegisterCallback<DetachFromPanelEvent>(OnDetach);
    }

    public void OnAttach(AttachToPanelEvent evt)
    {
        // Stops other attach handlers on this element from running after this one.
        evt.StopImmediatePropagation();

        if (TabBehavior)
        {
            RegisterEvents(this);
        }
    }

    public void OnDetach(DetachFromPanelEvent evt)
    {
        if (TabBehavior)
        {
            UnregisterEvents(this);
        }
    }

    public void RegisterEvents(VisualElement ve)
    {
        if (ve == null)
        {
            return;
        }

        // Each delegate is created once and reused, because unregistering needs the identical
        // instance. The click lambda reads OnClick at click time, so OnClick can be reassigned
        // later.
        _clickEvent ??= evt =>
        {
            OnClick?.Invoke();
        };

        _pointerEnterEvent ??= OnPointerEnterEvent;

        _pointerLeaveEvent ??= OnPointerLeaveEvent;

        ve.RegisterCallback(_clickEvent);
        ve.RegisterCallback(_pointerEnterEvent);
        ve.RegisterCallback(_pointerLeaveEvent);
        _registered = true;
    }

    /// <summary>
    /// Unlike RegisterEvents, this has no null check on ve.
    /// </summary>
    public void UnregisterEvents(VisualElement ve)
    {
        if (!_registered)
        {
            return;
        }

        if (_clickEvent != null)
        {
            ve.UnregisterCallback(_clickEvent);
        }

        if (_pointerEnterEvent != null)
        {
            ve.UnregisterCallback(_pointerEnterEvent);
        }

        if (_pointerLeaveEvent != null)
        {
            ve.UnregisterCallback(_pointerLeaveEvent);
        }
    }

    public void ClickEvent()
    {
        OnClick?.Invoke();
    }

    public void OnPointerEnter()
    {
        OnHover?.Invoke();
    }

    public void OnPointerLeave()
    {
        // A selected element puts focus back on Selectable when the pointer leaves, so losing
        // hover does not move focus away.
        if (Selected)
        {
            Selectable.Focus();
        }
    }

    public void Select()
    {
        Selected = true;
        IsSelectable = true;
        // The manipulator is taken off this element before its target moves to Selectable, so it
        // is attached to only one element at a time.
        this.RemoveManipulator(stateManager);
        stateManager.target = Selectable;
        Selectable.AddManipulator(stateManager);
        Selectable.Focus();
        Hovered = true;
        Interrupted = false;
    }

    public void Unselect()
    {
        Selected = false;
        Hovered = false;
        IsSelectable = false;
        // Returns the stateManager from Selectable to this element, the reverse of Select.
        stateManager.target = null;
        this.RemoveManipulator(stateManager);
        this.AddManipulator(stateManager);
    }

    public void SetSelectable(bool state)
    {
        if (state)
        {
            RemoveFromClassList(UNAVAILABLE_STYLE);
            IsSelectable = true;
        }
        else
        {
            // Besides the class, this also does what Unselect does with the stateManager, then
            // focuses this element itself.
            AddToClassList(UNAVAILABLE_STYLE);
            stateManager.target = null;
            this.RemoveManipulator(stateManager);
            this.AddManipulator(stateManager);
            Focus();
            IsSelectable = false;
        }
    }

    public void SetAvailable(bool state)
    {
        // Only toggles the disabled class; IsSelectable and the pointer handlers are left
        // unchanged.
        if (state)
        {
            RemoveFromClassList(DISABLED_STYLE);
        }
        else
        {
            AddToClassList(DISABLED_STYLE);
        }
    }

    public void SetActivated(bool state)
    {
        if (state)
        {
            AddToClassList(ACTIVATED_STYLE);
        }
        else
        {
            RemoveFromClassList(ACTIVATED_STYLE);
        }
    }

    public void OnPointerEnterEvent(PointerEnterEvent evt)
    {
        OnPointerEnter();
    }

    public void OnPointerLeaveEvent(PointerLeaveEvent evt)
    {
        OnPointerLeave();
    }

    public class UxmlTraits : VisualElement.UxmlTraits
    {
        public UxmlBoolAttributeDescription TabBehavior = new UxmlBoolAttributeDescription { name = "tab-behavior", defaultValue = true };
        public UxmlBoolAttributeDescription UseFirstChildAsSelectable = new UxmlBoolAttributeDescription { name = "use-first-child-as-selectable", defaultValue = true };

        public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
        {
            base.Init(ve, bag, cc);
            SelectableVE selectableVE = (SelectableVE)ve;
            // TabBehavior registers the pointer handlers right away. If the element has no
            // children yet, UseFirstChildAsSelectable takes the delayed path.
            selectableVE.TabBehavior = TabBehavior.GetValueFromBag(bag, cc);
            selectableVE.UseFirstChildAsSelectable = UseFirstChildAsSelectable.GetValueFromBag(bag, cc);
        }
    }
}
