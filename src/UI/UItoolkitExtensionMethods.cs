/*
 * Collects general UI Toolkit helpers: template instantiation, root lookup, conversion of vectors
 * to style values, visibility and display switches, and screen-space position math that
 * IsFullyWithin builds on. ForceUpdate, the blink helpers and the tooltip and click helpers
 * schedule or register work on elements. The three blink helpers share a caller-owned dictionary
 * that maps each element to its pending scheduled item, so one helper's pending entry changes what
 * the others do. A ConditionalWeakTable at the end holds string attributes per style object for
 * SetAttr and GetAttr.
 */
namespace UI
{
    using ResourceAssets;
    using UI.Core;
    using UnityEngine;
    using UnityEngine.Assertions;
    using UnityEngine.UIElements;
    using System.Collections.Generic;
    using Sirenix.Utilities;
    using System;
    using System.Linq;
    using Gameplay.Mutators;

    public static class UItoolkitExtensionMethods
    {
        /// <summary>
        /// With setAllChildren, the container and its direct children get flexGrow 1 so they
        /// stretch to fill; deeper descendants keep their styles.
        /// </summary>
        public static TemplateContainer InstantiateWithIgnore(this VisualTreeAsset prefab, bool setAllChildren = true)
        {
            TemplateContainer container = prefab.Instantiate();
            if (setAllChildren)
            {
                container.style.flexGrow = 1f;
                container.Children().ForEach(c => c.style.flexGrow = 1f);
            }
            return container;
        }

        public static VisualElement GetRoot(this VisualElement e)
        {
            // Climbs parent links until the parent is null or is the panel's visual tree,
            // returning the topmost element below it; a null element returns null.
            return e == null || e.parent == null || e.parent == e.panel.visualTree ? e : e.parent.GetRoot();
        }

        public static VisualElement GetContainerRoot(this VisualElement e)
        {
            // Same climb as GetRoot, but it also stops at, and returns, the first element whose
            // name contains "__container".
            return e == null || e.parent == null || e.name.Contains("__container") || e.parent == e.panel.visualTree ? e : e.parent.GetContainerRoot();
        }

        public static Translate AsUITranslate(this Vector3 vec)
        {
            // Only x and y are copied; z is dropped.
            return new Translate { x = vec.x, y = vec.y };
        }

        public static Translate AsUITranslate(this Vector2 vec)
        {
            return new Translate { x = vec.x, y = vec.y };
        }

        public static Scale AsUIScale(this Vector3 vec)
        {
            // Scale takes x and y from the vector; z is not read.
            return new Scale { value = new Vector2(vec.x, vec.y) };
        }

        public static Scale AsUIScale(this Vector2 vec)
        {
            return new Scale { value = new Vector2(vec.x, vec.y) };
        }

        public static void UpdateChildUsageHints(this VisualElement ve, UsageHints hints, bool updateSelf = false)
        {
            if (updateSelf)
            {
                ve.usageHints = hints;
            }
            // Walks the full hierarchy, including elements outside contentContainer, and recurses
            // so every descendant gets the hints; the element itself changes only when updateSelf
            // is true.
            ve.hierarchy.Children().ForEach(delegate (VisualElement child)
            {
                child.usageHints = hints;
                child.UpdateChildUsageHints(hints, false);
            });
        }

        public static void ToggleVisibility(this VisualElement vis)
        {
            // Reads only the inline style, so an element hidden by a stylesheet alone is treated
            // as visible and gets hidden.
            vis.style.visibility = vis.style.visibility.value == Visibility.Hidden ? Visibility.Visible : Visibility.Hidden;
        }

        public static void SetVisibility(this VisualElement vis, bool state)
        {
            vis.style.visibility = state ? Visibility.Visible : Visibility.Hidden;
        }

        public static void SetDisplay(this VisualElement vis, bool state)
        {
            vis.style.display = state ? DisplayStyle.Flex : DisplayStyle.None;
        }

        public static bool IsDisplayed(this VisualElement vis)
        {
            // Only the inline display is compared, so display none set by a stylesheet is not
            // seen.
            return vis.style.display.value == DisplayStyle.Flex;
        }

        public static bool IsDisplayedResolved(this VisualElement vis)
        {
            // Checks ancestors only, starting at the parent, so the element's own display is not
            // tested; an element with no parent gives true.
            var ve = vis.parent;

            while (ve != null)
            {
                if (!ve.IsDisplayed())
                {
                    return false;
                }
                ve = ve.parent;
            }

            return true;
        }

        public static string GetParents(this VisualElement vis)
        {
            var result = new List<string>();
            var ve = vis.parent;

            while (ve != null)
            {
                result.Add(ve.name);
                ve = ve.parent;
            }

            // Names run from the nearest parent outward; e.g. a parent "row" inside "list" gives
            // "row > list".
            return string.Join(" > ", result);
        }

        // Done with anchor = 0.5f
        public static Vector2 GetScreenPosition(this VisualElement vis, VisualElement root, float pivotX = .5f, float pivotY = .5f)
        {
            var worldBound = vis.worldBound;

            // Adjust the position based on the pivot
            float pivotOffsetX = worldBound.width * pivotX;
            float pivotOffsetY = worldBound.height * pivotY;

            // Calculate the adjusted position
            float adjustedX = worldBound.x + pivotOffsetX;
            // Y is measured from the root's bottom edge but still grows downward: pivotY 0 gives
            // the element's bottom and 1 its top. E.g. y 100, height 50, root height 1080 and
            // pivotY 0.5 give 100 - 1080 + 50 - 25 = -955.
            float adjustedY = worldBound.y - root.worldBound.height + vis.worldBound.height - pivotOffsetY;

            // Create the adjusted position vector
            Vector2 adjustedPosition = new Vector2(adjustedX, adjustedY);
            return adjustedPosition;
        }

        public static Vector2 GetScreenPositionInWorld(this VisualElement vis, VisualElement root, float pivotX = .5f, float pivotY = .5f) // screenPosition but converted to worldSpace
        {
            var screenPosition = vis.GetScreenPosition(root, pivotX, pivotY);
            // Divides by the screen size and scales by the root's layout size; e.g. x 960 on a
            // 1920-pixel screen with a 1280-wide root gives 640.
            Vector2 result = new() { x = screenPosition.x / Screen.width, y = screenPosition.y / Screen.height };//convert position from viewport to screen space
            result *= new Vector2(root.layout.width, root.layout.height);
            return result;
        }

        public static bool IsFullyWithin(this VisualElement element, VisualElement containingElement, int pixelTolerance = 0)
        {
            // A null element or container is never within.
            if (element == null || containingElement == null)
            {
                return false;
            }
            // Both rectangles are placed with GetScreenPositionInWorld against the container at
            // pivot (0,0) and sized from layout, so they share one coordinate space.
            var thisBB = new Rect()
            {
                size = element.layout.size,
                position = element.GetScreenPositionInWorld(containingElement, 0, 0)
            };

            var containingBB = new Rect()
            {
                size = containingElement.layout.size,
                position = containingElement.GetScreenPositionInWorld(containingElement, 0, 0)
            };

            // The tolerance shrinks the container on every side; with 2, the element needs at
            // least 2 pixels of margin on each edge.
            return thisBB.xMin >= containingBB.xMin + pixelTolerance && thisBB.yMin >= containingBB.yMin + pixelTolerance && thisBB.xMax <= containingBB.xMax - pixelTolerance && thisBB.yMax <= containingBB.yMax - pixelTolerance;
        }

        public static void ForceUpdate(this ScrollView view, List<VisualElement> elements, int scrollToIndex = -1, Action callback = null)
        {
            // All the work is deferred to the view's scheduler, so nothing changes until it runs,
            // and callback is invoked last.
            view.schedule.Execute(delegate ()
            {
                view.contentContainer.MarkDirtyRepaint();
                view.contentViewport.MarkDirtyRepaint();
                elements.ForEach(delegate (VisualElement e)
                {
                    e.MarkDirtyRepaint();
                    e.contentContainer.MarkDirtyRepaint();
                });
                // Hiding and showing the viewport again makes a virtualized view lay its items out
                // anew.
                view.SetVirtualizedVisible(false);
                view.SetVirtualizedVisible(true);
                // A negative index, the default, or one past the last child skips scrolling.
                if (scrollToIndex >= 0 && scrollToIndex < view.childCount)
                {
                    view.ScrollTo(view.Children().ToArray()[scrollToIndex]);
                }
                view.contentContainer.MarkDirtyRepaint();
                view.contentViewport.MarkDirtyRepaint();
                elements.ForEach(delegate (VisualElement e)
                {
                    e.MarkDirtyRepaint();
                    e.contentContainer.MarkDirtyRepaint();
                });
                Action action = callback;
                if (action == null)
                {
                    return;
                }
                action();
            });
        }

        public static void BlinkVeColor(VisualElement targetElement, Dictionary<VisualElement, IVisualElementScheduledItem> blinkingElements, Color color)
        {
            // The inline background is captured before the change, and the scheduled revert
            // restores that captured value after 250 ms.
            StyleColor originalColor = targetElement.style.backgroundColor;

            // Change the color of the VisualElement to the specified color
            targetElement.style.backgroundColor = color;

            // Revert the color back after a short delay
            blinkingElements[targetElement] = targetElement.schedule.Execute(delegate ()
            {
                // Reset the color to its original state
                targetElement.style.backgroundColor = originalColor;

                // The entry stays in the dictionary with a null item, unlike the visibility blink,
                // which removes its entry.
                blinkingElements[targetElement] = null;
            }).StartingIn(250L);
        }

        public static void RepeatBlinkVeVisibility(VisualElement targetElement, Dictionary<VisualElement, IVisualElementScheduledItem> blinkingElements, int delayMs)
        {
            // A pending item for the element makes the call do nothing, so blinks don't stack.
            if (blinkingElements.ContainsKey(targetElement) && blinkingElements[targetElement] != null)
            {
                return;
            }

            // Each call schedules one visibility flip after delayMs and removes the entry when it
            // runs; blinking again takes another call.
            blinkingElements[targetElement] = targetElement.schedule.Execute(() =>
            {
                if (targetElement.style.visibility.value == Visibility.Hidden)
                {
                    targetElement.style.visibility = Visibility.Visible;
                }
                else
                {
                    targetElement.style.visibility = Visibility.Hidden;
                }

                blinkingElements.Remove(targetElement);
            }).StartingIn(delayMs);
        }

        public static void StopRepeatBlink(VisualElement targetElement, Dictionary<VisualElement, IVisualElementScheduledItem> blinkingElements)
        {
            // A tracked element has any pending item paused, its entry set to null, and becomes
            // visible at once.
            if (blinkingElements.ContainsKey(targetElement))
            {
                if (blinkingElements[targetElement] != null)
                {
                    blinkingElements[targetElement].Pause();
                    blinkingElements[targetElement] = null;
                }

                targetElement.style.visibility = Visibility.Visible;
            }
            else
            {
                // Create a scheduled item to make the targetElement visible after a delay
                var scheduledItem = targetElement.schedule.Execute(() =>
                {
                    // Runs 1000 ms after the call; while it is pending, the stored item makes
                    // RepeatBlinkVeVisibility return early for this element.
                    targetElement.style.visibility = Visibility.Visible;
                    blinkingElements.Remove(targetElement);
                }).StartingIn(1000L); // Delay for blink effect

                // Store the scheduled item for future use
                blinkingElements[targetElement] = scheduledItem;
            }
        }

        public static void CapitalizeLabels(this VisualElement ve)
        {
            // Any Label, subclasses included, is capitalized word by word, then the walk recurses
            // through every hierarchy child.
            var lab = ve as Label;
            if(lab != null)
                CapitalizeLabel(null, lab);

            ve.hierarchy.Children().ForEach(e => e.CapitalizeLabels());
        }

        /// <summary>
        /// Takes an event and a label so it also fits a ChangeEvent callback with the label as user
        /// data; only the label is used.
        /// </summary>
        public static void CapitalizeLabel(ChangeEvent<string> evt, Label label)
        {
            label.text = label.text.CapitalizeByWord();
        }

        public static void SetText(this TextElement textElement, string newText)
        {
            Assert.IsTrue(textElement is Label || textElement is TextField);
            textElement.text = newText;
        }

        public static void RemoveChildren(this VisualElement ve)
        {
            // ToList takes a snapshot because removing from the hierarchy while iterating it would
            // change the collection.
            foreach (var child in ve.hierarchy.Children().ToList())
            {
                ve.hierarchy.Remove(child);
            }
        }

        public static void RemoveChildrenOfType<T>(this VisualElement ve) where T : VisualElement
        {
            // Compares exact runtime types, so subclasses of T stay.
            foreach (var child in ve.hierarchy.Children().ToList().Where(e => e.GetType() == typeof(T)))
            {
                ve.hierarchy.Remove(child);
            }
        }

        public static void AddClassToChildrenOfType<T>(this VisualElement ve, string styleclass) where T : VisualElement
        {
            // Unlike RemoveChildrenOfType, this uses logical children and OfType, so subclasses of
            // T are included.
            ve.Children().OfType<T>().ForEach(child => child.AddToClassList(styleclass));
        }

        public static TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> AddTooltip(this VisualElement ve, string headerText = "", string bodyText = "", string subTitle = "", Sprite icon = null)
        {
            var data = new ContextHoverData
            {
                Label = headerText,
                Text = bodyText,
                SubTitle = subTitle,
                IconSprite = icon
            };
            // Attaches to this element with the default relative direction.
            return data.MakeTooltip(ve);
        }

        public static TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> AddTooltip(this VisualElement ve, IResourceAssetContextInfo info, string subTitle = "", bool showIcon = true)
        {
            Sprite result = info.Icon;
            // Without showIcon, the info's own icon is replaced by a sprite chosen by type, each
            // ?? chain trying fallbacks in order; types not listed keep info.Icon.
            if (!showIcon)
            {
                if (!(info is BuffDef buff))
                {
                    if (!(info is MutatorDef mutator))
                    {
                        if (!(info is AreaDef area))
                        {
                            if (info is StatDef stat)
                            {
                                // Percentage stats get one sprite, all other stats another.
                                result = stat.ValueTypeIsPercentage ? AssetHelper.GetSprite("Handfist") : AssetHelper.GetSprite("meleeDamageIcon");
                            }
                        }
                        else
                        {
                            result = AssetHelper.GetSprite("Enemy") ?? AssetHelper.GetSprite("DanceMachine") ?? AssetHelper.GetSprite("Utility");
                        }
                    }
                    else
                    {
                        result = AssetHelper.GetSprite("CanInspectEvil") ?? AssetHelper.GetSprite("DanceMachine") ?? AssetHelper.GetSprite("Utility");
                    }
                }
                else
                {
                    result = AssetHelper.GetSprite("DamageOverTimeIcon") ?? AssetHelper.GetSprite("WorkSpeedClick") ?? AssetHelper.GetSprite("Utility");
                }
            }
            return ve.AddTooltip(info.TokenName, info.TokenText, subTitle, result);
        }

        public static void AddMouseManipulationFilters(this Clickable clickable, MouseButton button = MouseButton.LeftMouse)
        {
            // Adds a MouseFilter for the given button and a NavigatorButton to the clickable
            // itself.
            clickable.AddManipulator(new MouseFilter { button = button }, false);
            clickable.AddManipulator(new NavigatorButton(1u), false);
        }

        public static void AddUnfilteredClickable(this VisualElement ve, Clickable clickable, MouseButton button = MouseButton.LeftMouse)
        {
            // A null element is ignored; the filters are added before the clickable.
            if (ve != null)
            {
                ve.AddManipulator(new MouseFilter { button = button }, true);
                ve.AddManipulator(new NavigatorButton(1u), true);
                ve.AddManipulator(clickable, true);
            }
        }

        public static void AddClickedEvent(this Button button, Action callback)
        {
            // Removing first keeps one subscription per delegate, so calling twice still fires the
            // callback once per click.
            button.clicked -= callback;
            button.clicked += callback;
        }

        public static void RemoveClickedEvent(this Button button, Action callback)
        {
            button.clicked -= callback;
        }

        public static EventCallback<ClickEvent> RegisterClickEvent(this VisualElement ve, Action callback)
        {
            return ve.RegisterEvent<ClickEvent>(callback);
        }

        public static EventCallback<T> RegisterEvent<T>(this VisualElement ve, Action callback) where T : EventBase<T>, new()
        {
            // Wraps the action in a new delegate on each call and returns it; only that returned
            // delegate can later be passed to UnregisterCallback, and repeated calls stack.
            EventCallback<T> newEvent = delegate (T e)
            {
                callback();
            };
            ve.RegisterCallback(newEvent);
            return newEvent;
        }

        /// <summary>
        /// Hides or shows the scroll view's viewport; hiding and showing again makes a virtualized
        /// view lay its items out anew.
        /// </summary>
        public static void SetVirtualizedVisible(this ScrollView view, bool visible)
        {
            view.contentViewport.style.visibility = visible ? Visibility.Visible : Visibility.Hidden;
            // Sets both the viewport's inline visibility and the content container's visible flag.
            view.contentContainer.visible = visible;
        }

        /// <summary>
        /// The size the text would take in this element at its resolved font size, without wrapping.
        /// </summary>
        public static Vector2 GetTextSize(this TextElement element, string text)
        {
            // Zero sizes with Undefined modes measure without any width limit.
            return element.MeasureTextSize(text, 0f, MeasureMode.Undefined, 0f, MeasureMode.Undefined);
        }

        /// <summary>
        /// The font size at which the label's current text is as tall as the given height.
        /// </summary>
        public static float GetBufferSizeByHeight(this Label label, float height)
        {
            float fontSize = label.resolvedStyle.fontSize;
            float measured = label.GetTextSize(label.text)[1];
            // Scales the font size by the ratio of target to measured height; e.g. text at 20 px
            // measuring 40 high with a target of 30 gives 15. A zero measurement returns the
            // current size.
            return measured > 0f ? fontSize * height / measured : fontSize;
        }

        /// <summary>
        /// Keyed by style object reference; an entry goes away once its style is collected, so the
        /// table keeps no style alive.
        /// </summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IStyle, Dictionary<string, string>> StyleAttributes =
            new System.Runtime.CompilerServices.ConditionalWeakTable<IStyle, Dictionary<string, string>>();

        /// <summary>
        /// Sets a named attribute on the style; null removes it.
        /// </summary>
        public static void SetAttr(this IStyle style, string attribute, string value)
        {
            // GetOrCreateValue makes an empty dictionary on first use, even when the call only
            // removes.
            var attributes = StyleAttributes.GetOrCreateValue(style);
            if (value == null)
            {
                attributes.Remove(attribute);
            }
            else
            {
                attributes[attribute] = value;
            }
        }

        /// <summary>
        /// The attribute last set on the style with SetAttr, or null.
        /// </summary>
        public static string GetAttr(this IStyle style, string attribute)
        {
            // Unlike SetAttr, a read never creates an entry; a missing style or attribute gives
            // null.
            return StyleAttributes.TryGetValue(style, out var attributes) && attributes.TryGetValue(attribute, out var value) ? value : null;
        }
    }
}
