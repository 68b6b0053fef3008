/*
 * A container element that watches its Label descendants for text wider than their content area
 * and gives the holder a hover tooltip with the combined text. Init subscribes every label,
 * arranges to rerun on panel attach, and starts a timer that rebuilds holders queued in
 * _labelsHoldersAwaitingRebuild. BuildTooltip gathers the overflowing labels under a holder, fills
 * the label-to-holder and holder-to-labels maps, and installs one tooltip manipulator per holder,
 * disposing any one it replaces. Hovering in and out sends context info messages up through
 * GameMaster.
 */
using Opsive.Shared.Input;
using UI.Core;
using UI.Settings;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.UI;

namespace UI.Settings
{
    public class OverflowTooltipVE : VisualElement
    {
        public const string OVERFLOW_TOOLTIP = "ui-text-overflow-tooltip";

        public readonly Dictionary<VisualElement, TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>> _currentTooltips = new();
        public readonly Dictionary<Label, VisualElement> _labelTooltipHolder = new();
        public readonly Dictionary<VisualElement, List<Label>> _holderLabels = new();
        public readonly Dictionary<VisualElement, VisualElement> _labelsHoldersAwaitingRebuild = new();
        public readonly Dictionary<Label, EventCallback<ChangeEvent<string>>> _labelUpdatedCallbacks = new();

        public void Setup(AttachToPanelEvent evt)
        {
            Init();
        }

        public void Init()
        {
            // Setup calls Init again whenever this element is attached to a panel, so every label
            // present at that time gets subscribed.
            RegisterCallback<AttachToPanelEvent>(Setup);

            this.Query<Label>().ForEach(SubscribeToLabel);

            // Every UITimes.TOOLTIP_UPDATE_TIME, each holder queued by OnLabelUpdated while one of
            // its labels was expanded is rebuilt once, and then the queue is emptied.
            schedule.Execute(() =>
            {
                if (_labelsHoldersAwaitingRebuild.Count <= 0) return;
                foreach (var kvp in _labelsHoldersAwaitingRebuild)
                {
                    BuildTooltip(kvp.Key);
                }

                _labelsHoldersAwaitingRebuild.Clear();

            }).Every(UITimes.TOOLTIP_UPDATE_TIME);
        }

        public void SubscribeToLabel(Label label)
        {
            // After a delay, the label gets the text-overflow class when its measured
            // unconstrained text width exceeds its content width. For example, text measuring 180
            // px in a 150 px content rect counts as overflowing.
            label.schedule.Execute(() => { label.ScheduleOrRunWithDelay(() => label.ConditionalAddToClassList("text-overflow", label.MeasureTextSize(label.text, 0, MeasureMode.Undefined, 0, MeasureMode.Undefined).x > label.contentRect.width)); });
            // The value-change delegate is stored per label in _labelUpdatedCallbacks; subscribing
            // the same label again replaces the stored entry.
            _labelUpdatedCallbacks[label] = (e) => { OnLabelUpdated(label); };

            label.RegisterValueChangedCallback(_labelUpdatedCallbacks[label]);
            label.RegisterCallback<GeometryChangedEvent>((g) => { OnGeometryUpdated(label); });
            label.ScheduleOrRunWithDelay(() => label.TrackMaxText());

            BuildTooltip(label);
        }

        public void BuildTooltip(VisualElement tooltipHolder)
        {
            // If the label already maps to a holder, the old tooltip of that holder is disposed
            // and removed first. A null mapping with userData set is instead resolved on the next
            // schedule tick from userData, and nothing is built now.
            if (tooltipHolder is Label holderLabel && _labelTooltipHolder.TryGetValue(holderLabel, out var knownHolder))
            {
                if (tooltipHolder.userData != null && knownHolder == null)
                {
                    schedule.Execute(() => { _labelTooltipHolder[holderLabel] = tooltipHolder.userData as VisualElement; });
                    return;
                }

                // A label with a null mapping and no userData leaves the existing tooltip as it
                // is.
                if (knownHolder == null) return;

                if (_currentTooltips.TryGetValue(knownHolder, out var existingTooltip))
                    existingTooltip?.Dispose();
                _currentTooltips.Remove(knownHolder);
            }

            bool oneOrMoreLabelsOverflow = false;
            string combinedText = "";

            // Text from all labels is concatenated in query order, but only labels marked
            // text-overflow are recorded against this holder, and each of them only once.
            tooltipHolder.Query<Label>().ForEach((label) =>
            {

                if (!label.ClassListContains("text-overflow"))
                {
                    combinedText += label.text;
                    return;
                }

                _labelTooltipHolder[label] = tooltipHolder;

                if (!_holderLabels.ContainsKey(tooltipHolder))
                {
                    _holderLabels[tooltipHolder] = new();
                }

                if (!_holderLabels[tooltipHolder].Contains(label))
                {
                    _holderLabels[tooltipHolder].Add(label);
                }

                oneOrMoreLabelsOverflow = true;
                combinedText += label.text;
            });

            // A tooltip is installed only when at least one label overflows.
            if (!oneOrMoreLabelsOverflow) return;

            if (_currentTooltips.TryGetValue(tooltipHolder, out var oldTooltip))
            {

                oldTooltip?.Dispose();
            }

            var tooltip = new TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>();

            _currentTooltips[tooltipHolder] = tooltip;

            tooltip.SetChildClassToFind(OVERFLOW_TOOLTIP);
            // The builder loads the PlayerTooltip template into the bubble and writes combinedText
            // into tooltip-text. combinedText is captured, so it holds the text as it was when
            // this tooltip was built.
            tooltip.builder = (VisualElement ve) =>
            {
                VisualTreeAsset tex = Resources.Load<VisualTreeAsset>("Templates/PlayerTooltip");
                ve.Q<VisualElement>("Container").Q<VisualElement>("Bubble").AddLayoutFromAsset(ve, tex);
                ve.Q<VisualElement>("Container").Q<VisualElement>("Bubble").Q<Label>("tooltip-text").text = combinedText;
            };

            tooltip.hoverInData = (evt) => { return new ContextHoverData { parent = evt.parent, messageType = typeof(Message_ContextInfo) }; };
            // Hover-out reuses the hover-in factory, so both carry Message_ContextInfo as their
            // type.
            tooltip.hoverOutData = tooltip.hoverInData;

            // Entering sends Message_ContextInfo and leaving sends Message_RemoveContextInfo, both
            // with this element as parent and the hover context as data.
            tooltip.onHoverEnter = (ev) =>
            {
                Message msg = new();
                msg.messageType = typeof(Message_ContextInfo);
                msg.parent = this;
                msg.data = ev.context;

                GameMaster.MessageUp(msg);
            };

            tooltip.onHoverExit = (ev) =>
            {
                Message msg = new();
                msg.messageType = typeof(Message_RemoveContextInfo);
                msg.parent = this;
                msg.data = ev.context;

                GameMaster.MessageUp(msg);
            };

            tooltip.Install(tooltipHolder);
        }

        /// <summary>
        /// A text change rebuilds the known holder's tooltip, stores the new text as max text when
        /// the label overflows, and re-tracks max text after a delay.
        /// </summary>
        public void OnLabelUpdated(Label label)
        {
            if (_labelTooltipHolder.TryGetValue(label, out var tooltipHolder))
            {
                BuildTooltip(tooltipHolder);
            }

            if (label.ClassListContains("text-overflow") && label.text != null)
                label.SetMaxText(label.text);

            label.schedule.Execute(() => { label.ScheduleOrRunWithDelay(() => label.TrackMaxText()); });

            if (_labelTooltipHolder.TryGetValue(label, out VisualElement holder))
            {
                // A holder already queued is left for the timer to rebuild.
                if (_labelsHoldersAwaitingRebuild.ContainsKey(holder)) return;

                // If any label in the holder has the expanded class, the rebuild is queued for the
                // timer. Otherwise the label itself is passed to BuildTooltip as holder right
                // away.
                bool expanded = false;
                holder.Query<Label>().ForEach((label) => { if (label.ClassListContains("expanded")) expanded = true; });
                if (expanded)
                {
                    _labelsHoldersAwaitingRebuild[holder] = holder;
                }
                else
                {
                    BuildTooltip(label);
                }

            }
        }

        public void OnGeometryUpdated(Label label)
        {
            // Geometry changes store overflowing text as max text and re-track it, but do not
            // rebuild any tooltip.
            if (label.ClassListContains("text-overflow") && label.text != null)
                label.SetMaxText(label.text);

            label.ScheduleOrRunWithDelay(() => label.TrackMaxText());
        }
    }
}
