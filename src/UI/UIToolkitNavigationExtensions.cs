/*
 * Gives scroll views, list views, text fields and scrollers custom directional navigation through
 * a NavigatorVE. CustomMove decides whether a move steps into a container's sub-items, moving the
 * navigator to the first or last one and scrolling it into view, or falls back to OnGainedFocus.
 * OnGainedFocus moves only to a focused element that lies partly outside the viewport. Each MoveTo
 * callback given here sets nav.stopNavigation back to false.
 */
namespace UI
{
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UIElements;

    public static class UIToolkitNavigationExtensions
    {
        public static void CustomMove(this ScrollView view, Vector2Int dir, NavigatorVE nav, bool enterFromEnd)
        {
            var isPrimarilyVertical = Mathf.Abs(dir.y) > Mathf.Abs(dir.x);
            // Sub-items are entered only when the move runs across the scroll axis; e.g. with the
            // vertical scroller visible, dir (1,0) enters them while (0,1) falls through to
            // OnGainedFocus. Ties such as (1,1) count as horizontal.
            bool navigateSubElements = isPrimarilyVertical != view.verticalScroller.visible;

            // With a vertical scroller, entering from the end picks the last sub-item; otherwise
            // the order is reversed and entering from the end picks the first.
            var subElementToNavigate = view.verticalScroller.visible
                ? (enterFromEnd ? view.Query<VisualElement>(null, NavigatorVE.NAV_SUB_ITEM).Last() : view.Query<VisualElement>(null, NavigatorVE.NAV_SUB_ITEM).First())
                : (enterFromEnd ? view.Query<VisualElement>(null, NavigatorVE.NAV_SUB_ITEM).First() : view.Query<VisualElement>(null, NavigatorVE.NAV_SUB_ITEM).Last());

            if (navigateSubElements && subElementToNavigate != null)
            {
                nav.MoveTo(subElementToNavigate,
                    () =>
                    {
                        nav.stopNavigation = false;
                        // Bounds are in the viewport's coordinates, so negative values lie before
                        // its visible area.
                        var subBounds = subElementToNavigate.ChangeCoordinatesTo(view.contentViewport, subElementToNavigate.localBound);

                        if (view.verticalScroller.visible)
                        {
                            if (subBounds.y + subBounds.height > view.layout.height)
                            {
                                // Scrolls just far enough to show the bottom edge; e.g. y 380,
                                // height 50, view height 400 and offset 100 give offset 130. The x
                                // offset is set to 0.
                                view.scrollOffset = new(0, subBounds.y + subBounds.height - view.layout.height + view.scrollOffset.y);
                            }
                            else if (subBounds.y < 0)
                            {
                                // An item above the top, e.g. y -20 with offset 100, gives offset
                                // 80.
                                view.scrollOffset = new(0, view.scrollOffset.y + subBounds.y);
                            }
                        }
                        else
                        {
                            if (subBounds.x + subBounds.width > view.layout.width)
                            {
                                // Same rule on the horizontal axis, with the y offset set to 0.
                                view.scrollOffset = new(subBounds.x + subBounds.width - view.layout.width + view.scrollOffset.x, 0);
                            }
                            else if (subBounds.x < 0)
                            {
                                view.scrollOffset = new(view.scrollOffset.x + subBounds.x, 0);
                            }
                        }
                    }
                , enterFromEnd, false, .8f);
            }
            else
            {
                view.OnGainedFocus(nav);
            }
        }

        public static void OnGainedFocus(this ScrollView view, NavigatorVE nav)
        {
            var focusedElement = view.GetFocusedElement();
            // An element already fully inside the content viewport leaves navigation as it is.
            if (focusedElement != null && !focusedElement.IsFullyWithin(view.contentViewport))
            {
                nav.MoveTo(focusedElement, () =>
                {
                    nav.stopNavigation = false;
                });
            }
        }

        public static bool IsValidElementToFocus(this ScrollView view, NavigatorVE nav)
        {
            // A scroll view counts as focusable only when it has children; nav is not consulted.
            return view.childCount > 0;
        }

        public static void OnGainedFocus(this TextField tf, NavigatorVE nav)
        {
            var textElement = tf.Q<TextElement>();
            textElement.AddToClassList(NavigatorVE.FULL_FOCUS_CLASS);
            // Registered once on the navigator, not the field, so the class goes on the
            // navigator's next FocusOutEvent; each call adds another one-shot callback.
            nav.RegisterCallbackOnce(delegate (FocusOutEvent ve)
            {
                tf.Q<TextElement>().RemoveFromClassList(NavigatorVE.FULL_FOCUS_CLASS);
            });
        }

        public static void CustomMove(this ListView list, Vector2Int dir, NavigatorVE nav, bool enterFromEnd)
        {
            // Sub-items are entered only when the vertical scroller is visible and the list has
            // children; any other case, or no sub-element found, falls back to OnGainedFocus.
            if (list.scrollView.verticalScroller.visible && list.Children().Count() > 0)
            {
                var subElementToNavigate = enterFromEnd ? NavigatorUtility.SearchLast(list) : NavigatorUtility.SearchFirst(list);
                if (subElementToNavigate != null)
                {
                    nav.MoveTo(subElementToNavigate, () =>
                    {
                        nav.stopNavigation = false;
                        list.ScrollTo(subElementToNavigate);
                    }, enterFromEnd, false, .8f);
                    // Returning keeps OnGainedFocus from also running after a successful move.
                    return;
                }
            }
            list.OnGainedFocus(nav);
        }

        public static void OnGainedFocus(this ListView list, NavigatorVE nav)
        {
            // Uses the navigator's focused element, not one looked up on the list.
            var focusedElement = nav.GetFocusedElement();
            if (focusedElement != null && !focusedElement.IsFullyWithin(list.scrollView.contentViewport))
            {
                nav.MoveTo(focusedElement, () =>
                {
                    nav.stopNavigation = false;
                    list.ScrollTo(focusedElement);
                });
            }
        }

        public static void CustomMove(this Scroller scroller, Vector2Int dir, NavigatorVE nav)
        {
            // Steps by dir.x and clamps to the range; e.g. value 9.5 in 0..10 with dir.x 1 gives
            // 10. dir.y has no effect.
            scroller.value = Mathf.Clamp(scroller.value + dir.x * 1, scroller.lowValue, scroller.highValue);
        }

        public static void OnGainedFocus(this Scroller scroller, NavigatorVE nav)
        {

        }
    }
}
