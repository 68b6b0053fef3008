/*
 * Holds two UI Toolkit types. SplitChoicePanel keeps references to a two-column choice layout and
 * moves the selection USS classes between its left and right sides. ContextInfoTooltipVE shows a
 * main context card and an optional secondary card that follow the mouse. SplitChoicePanel never
 * builds or queries its own elements, so its fields must be assigned before SetSelectedStyle or
 * SetRightPanelDisplay runs. ContextInfoTooltipVE creates its two cards in Setup when it is
 * attached to a panel, and Show, Move and Dispose depend on that having happened first.
 */
using System;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Container class that binds the various IGeneric Choice Handler props to a two-column container element
    /// </summary>
    public class SplitChoicePanel
    {
        public enum SelectedStyle
        {
            None,
            Left,
            Right
        }

        public const string SPLIT_CHOICE_SELECTED_PANEL_STYLE = "split-choice-panel__selected";
        public const string SPLIT_CHOICE_SELECTED_BUTTON_STYLE = "split-choice-activate-button__selected";
        public VisualElement _panelLeft;
        public VisualElement _panelRight;
        public VisualElement _arrowLeft;
        public VisualElement _arrowRight;
        public VisualElement _center;
        public Button _selectLeftButton;
        public Button _selectRightButton;

        public SelectedStyle CurrentStyle;

        /// <summary>
        /// Clears the selection classes from both panels and both buttons, then adds them to the
        /// chosen side only, so at most one side carries them and None leaves both cleared. The
        /// fields are used without null checks, so all four must be set.
        /// </summary>
        public void SetSelectedStyle(SelectedStyle style)
        {
            CurrentStyle = style;
            _panelLeft.RemoveFromClassList(SPLIT_CHOICE_SELECTED_PANEL_STYLE);
            _panelRight.RemoveFromClassList(SPLIT_CHOICE_SELECTED_PANEL_STYLE);
            _selectLeftButton.RemoveFromClassList(SPLIT_CHOICE_SELECTED_BUTTON_STYLE);
            _selectRightButton.RemoveFromClassList(SPLIT_CHOICE_SELECTED_BUTTON_STYLE);

            // Also removes two classes defined on PerkUI from the panels; the switch below never
            // adds them back.
            _panelLeft.RemoveFromClassList(PerkUI.PERK_TOOLTIP_SIXTH_QUARTILE);
            _panelRight.RemoveFromClassList(PerkUI.PERK_TOOLTIP_SEVENTH_QUARTILE);
            switch (CurrentStyle)
            {
                case SelectedStyle.Left:
                    _panelLeft.AddToClassList(SPLIT_CHOICE_SELECTED_PANEL_STYLE);
                    _selectLeftButton.AddToClassList(SPLIT_CHOICE_SELECTED_BUTTON_STYLE);
                    break;
                case SelectedStyle.Right:
                    _panelRight.AddToClassList(SPLIT_CHOICE_SELECTED_PANEL_STYLE);
                    _selectRightButton.AddToClassList(SPLIT_CHOICE_SELECTED_BUTTON_STYLE);
                    break;
            }
        }

        /// <summary>
        /// Uses visible rather than display, so the hidden right panel still takes up its space in
        /// the layout.
        /// </summary>
        public void SetRightPanelDisplay(bool state)
        {
            _panelRight.visible = state;
        }
    }

    public class ContextInfoTooltipVE : TooltipBaseVE, IDisposable
    {
        public const string CONTEXT_TITLE_HIDE = "context-popup-hide-title";
        public const string CONTEXT_BODY_HIDE = "context-popup-hide-body";
        public const string CONTEXT_ICON_HIDE = "context-popup-hide-icon";
        public const string CONTEXT_SUBTITLE = "context-popup-hide-subtitle";

        public HUD.ContextInfoVE contextVE;
        public HUD.ContextInfoVE additionalContext;

        /// <summary>
        /// Runs on attach. It targets the panel's visual tree and creates both cards under this
        /// element's parent, so parent must already be set when the event fires. Both cards ignore
        /// focus and picking, so the tooltip never catches the pointer that moves it.
        /// </summary>
        public override void Setup(AttachToPanelEvent evt)
        {
            Target = evt.destinationPanel.visualTree;
            contextVE = VEFactoryHelper.SetupVE<HUD.ContextInfoVE>(parent, "TooltipContext");
            additionalContext = VEFactoryHelper.SetupVE<HUD.ContextInfoVE>(parent, "TooltipContext", "tooltip-additional");

            contextVE.focusable = false;
            additionalContext.focusable = false;
            contextVE.pickingMode = PickingMode.Ignore;
            additionalContext.pickingMode = PickingMode.Ignore;
            // The secondary card starts with its title and icon hidden by USS classes; the
            // null-conditional queries skip this when a child with that name is absent.
            additionalContext.Q<VisualElement>("Title")?.AddToClassList(CONTEXT_TITLE_HIDE);
            additionalContext.Q<VisualElement>("Icon")?.AddToClassList(CONTEXT_ICON_HIDE);
            additionalContext.Q<VisualElement>("Icon")?.AddToClassList(CONTEXT_TITLE_HIDE);
            // The secondary card stays invisible until layout gives it a non-zero size; see
            // CheckTooltipReady.
            additionalContext.RegisterCallback<GeometryChangedEvent>(e => CheckTooltipReady(additionalContext));
        }

        public override void Hide()
        {
            ShowTooltip(false);
        }

        /// <summary>
        /// Returns early when no data is passed, when the first argument is not exactly a
        /// ContextHoverData (the type comparison also rejects subclasses), or when it has no title,
        /// body or icon. An empty array returns before data[0] is read.
        /// </summary>
        public override void Show(VisualElement ve, params object[] data)
        {
            if (data.Length == 0)
                return;

            if (typeof(ContextHoverData) != data[0].GetType())
                return;

            if (!IsValidContext(data[0]))
                return;

            contextVE.Setup((ContextHoverData)data[0]);
            // When extra contexts exist, the secondary card shows its title unless the first extra
            // context's title is empty, shows its subtitle, and is filled from the same hover
            // data. Otherwise only its subtitle is hidden, and the card keeps its earlier content.
            if (((ContextHoverData)data[0]).AdditionalContexts.Count > 0)
            {
                additionalContext.Q<VisualElement>("Title")?.RemoveFromClassList(CONTEXT_TITLE_HIDE);
                if (((ContextHoverData)data[0]).AdditionalContexts[0].Title.IsEmpty)
                    additionalContext.Q<VisualElement>("Title")?.AddToClassList(CONTEXT_TITLE_HIDE);
                additionalContext.Q<Label>("Subtitle")?.RemoveFromClassList(CONTEXT_SUBTITLE);
                DisplayContext((ContextHoverData)data[0], additionalContext);
            }
            else
                additionalContext.Q<Label>("Subtitle")?.AddToClassList(CONTEXT_SUBTITLE);
        }

        /// <summary>
        /// Casts without checking the type, so callers must pass a ContextHoverData; Show checks
        /// this first. Returns false for a null source, otherwise true when the source has a title,
        /// a body or an icon.
        /// </summary>
        public bool IsValidContext(object a)
        {
            if (((ContextHoverData)a).SourceInfo == null)
                return false;

            var hasTitle = !((ContextHoverData)a).SourceInfo.Title.IsEmpty;
            var hasBody = !((ContextHoverData)a).SourceInfo.Body.IsEmpty;
            var hasIcon = ((ContextHoverData)a).SourceInfo.Icon != null;

            return (hasTitle || hasBody || hasIcon);
        }

        public void DisplayContext(ContextHoverData data, HUD.ContextInfoVE ve)
        {
            ve.Setup(data);
        }

        public void OnContextInfoSizeFinalized()
        {
        }

        /// <summary>
        /// Places the tooltip's parent at the mouse, clamped on each axis. The minimum is 1.2 times
        /// the RectParent width (1.3 times its height), scaled by the root scale, minus the scaled
        /// centre of the main card. The maximum is the screen size minus that scaled centre.
        /// Example: scale 1, RectParent 100 by 50, card centre (40, 20): left is clamped to [80,
        /// Screen.width - 40] and top to [45, Screen.height - 20].
        /// </summary>
        public override void Move(IMouseEvent evt)
        {
            var root = LocalPlayerRegistry.Find().UIContextProvider.GetExclusiveUIRoot();
            var ve = root.Q<VisualElement>("RectParent");

            var mouse = Input.mousePosition;
            var pos = contextVE.localBound.center;
            var scale = root.resolvedStyle.scale.value;

            var offset = new Vector2(scale.x * ve.layout.width * 1.2f, scale.y * ve.layout.height * 1.3f);
            parent.style.left = Mathf.Clamp(evt.mousePosition.x, offset.x - scale.x * pos.x, Screen.width - scale.x * pos.x);
            parent.style.top = Mathf.Clamp(evt.mousePosition.y, offset.y - scale.y * pos.y, Screen.height - scale.y * pos.y);
        }

        public void CheckTooltipReady(HUD.ContextInfoVE ve)
        {
            // Hidden while either resolved dimension is zero, which is the case before layout has
            // run.
            ve.visible = ve.resolvedStyle.width != 0 && ve.resolvedStyle.height != 0;
        }

        /// <summary>
        /// The null checks let Dispose run even if Setup never created the cards.
        /// </summary>
        public void Dispose()
        {
            contextVE?.RemoveFromHierarchy();
            additionalContext?.RemoveFromHierarchy();
        }
    }
}
