/*
 * Exposes focus gain and loss reported by a navigator as two optional Action hooks, Focused and
 * Unfocused.
 */
using System;
using UnityEngine.UIElements;

public partial class FocusCallbackVE : VisualElement, FocusableVE
{
	public Action Focused;
	public Action Unfocused;

	public void OnFocused(NavigatorVE nav)
	{
		Focused?.Invoke();
	}

	public void OnUnfocused(NavigatorVE nav)
	{
		Unfocused?.Invoke();
	}
}
