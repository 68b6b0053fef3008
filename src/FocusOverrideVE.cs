/*
 * Forces the top navigator in NavigatorVE.NavigatorStack onto a chosen element from a callback
 * scheduled in the constructor. When Condition passes, it strips the override classes tied to that
 * navigator from its matching elements. It then starts from the first non-null of OverrideElement,
 * the last element it forced, style_this and itself, and follows style_this links until one is a
 * direct child of the navigator, which it focuses through TryFocusElement.
 */
using System;
using UI.Core;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;

public class FocusOverrideVE : StateVE
{
	public VisualElement OverrideElement;
	public Func<bool> Condition;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool NoCondition() => true;
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public FocusOverrideVE() : base()
	{
		// The default condition always passes; setting Condition to null skips the override and
		// only logs.
		Condition = NoCondition;
		if (schedule != null)
		{
			var pivot = this;
			VisualElement prev = null;
			schedule.Execute(() =>
			{
				// Forgets the remembered element once its class list contains the name of
				// NavigatorVE.CurrentElement, so the start falls through to style_this or this.
				if (prev?.ClassListContains(NavigatorVE.CurrentElement?.name) == true) prev = null;
				var navStack = NavigatorVE.NavigatorStack;
				if (navStack.Count <= 0) return;
				if (Condition != null && Condition())
				{
					var navigator = navStack.Last();
					var ve = OverrideElement ?? prev ?? style_this ?? (pivot as VisualElement);
					Debug.Log(ve);
					Debug.Log(navigator);

					foreach (var child in navigator.GetMatchingElements())
					{
						// remove styles
						foreach (var classEntry in child.GetAllClassesWithPrefix("find-next-horizontal-selectable-override"))
						{
							if (child.GetClassNameWithoutPrefix(classEntry) != navigator.name) continue;
							child.RemoveClasses(NavigatorVE.NAVIGATOR_FOCUS_OVERRIDE, classEntry);
						}
					}
					while (ve != null)
					{
						if (ve.parent == navigator)
						{
							navigator.TryFocusElement(ve);
							if (prev is not null) prev.RemoveFromClassList(NavigatorVE.NAVIGATOR_FOCUS_OVERRIDE);
							prev = ve;
							// The walk ends here only when this element's style_this is itself, or
							// when the navigator's first element with this name is this element;
							// otherwise it keeps following style_this links.
							bool primaryElement = pivot == style_this;
							bool secondaryElement = navigator.Query(this.name).First() == pivot;

							if (primaryElement || secondaryElement)
							{
								if (!secondaryElement && navigator.AnyPickingMode)
								{
									ve.pickingMode = PickingMode.Position;
									if (ve is ToggleVE tve)
									{
										tve.Toggle();
									}
									else if (ve is SliderIntVE sive)
									{
										sive.Set(0, true);
									}
								}

								return;
							}
						}

						var vp = ve;

						ve = (ve as StateVE)?.style_this is VisualElement veNew ? veNew : null;

						// An element with the disable-focus class ends the chain even when it has
						// a style_this link.
						if (vp.ClassListContains("disable-focus")) ve = null;
					}

					Debug.LogError($"Nah! {OverrideElement} + {style_this} + {ve}");
				}
				else
				{
					Debug.Log($"Skipped {this.name}");
				}
			});
		}
	}
}
