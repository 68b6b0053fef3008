/*
 * Moves focus among the focusable descendants of a UI Toolkit element and links navigators through
 * a shared stack. The static NavigatorStack holds enabled navigators with the active one last;
 * Enable moves a navigator to the end and Disable removes it. Move dispatches on the sign of x to
 * Next or Prev, which may switch NavigationMode and send a submit to the focused element before
 * calling CustomMove. CustomMove first tries the neighbour navigator named for that direction.
 * Otherwise it orders candidates with GetNextFocusable and hands the pick to TryFocusElement,
 * which focuses it on a later scheduler tick. Attribute values arrive from UXML through
 * UxmlTraits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;

public partial class NavigatorVE : VisualElement
{
	public enum NavigationModes { Vertical, Horizontal, Custom }
	public enum ControlModes { Default, TabsOnly, TabsForSwitching }

	/// <summary>
	/// Elements with this class pass IsValidElementToFocus even when they are not focusable or are
	/// disabled, although picking mode Ignore still rules them out.
	/// </summary>
	public const string NAVIGATOR_FOCUS_OVERRIDE = "navigator-find-focus-override";
	/// <summary>
	/// Lets a focusable element count as valid while it is disabled in the hierarchy.
	/// </summary>
	public const string NAVIGATOR_CAN_FOCUS_DISABLED = "navigator-can-focus-disabled";

	#region Static
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void DisableNav(NavigatorVE nav)
	{
		nav.Disable();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void DisableAll()
	{
		// Walks from the end because DisableNav removes each navigator from this same list;
		// counting up would skip entries as the indices shift.
		for (int i = NavigatorStack.Count - 1; i >= 0; i--)
		{
			DisableNav(NavigatorStack[i]);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void DisableAllIn(VisualElement root)
	{
		List<NavigatorVE> navs = root.Query<NavigatorVE>().ToList();
		for (int i = 0; i < navs.Count; i++) navs[i].Disable();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void CleanupAllNavigators()
	{
		NavigatorStack.Clear();
		CurrentElement = null;
		NavigationManager.Instance.Disable();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void EnableFirstValidIn(VisualElement root, string[] navigatorNames, bool ignoreConditions = false, int delay = 10)
	{
		// A navigator qualifies when its name is in navigatorNames and, unless ignoreConditions is
		// set, CheckCondition passes. The first match in tree order wins, not the order of
		// navigatorNames.
		bool predicate(VisualElement elem) => navigatorNames.Contains(elem.name) && (ignoreConditions || (elem as NavigatorVE).CheckCondition());
		VisualElement ve = root.Query<NavigatorVE>().Where(predicate).First();
		if (ve != null)
		{
			((NavigatorVE)ve).Enable(delay);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetWorldSpace(VisualElement root, bool state = true)
	{
		List<NavigatorVE> navs = root.Query<NavigatorVE>().ToList();
		for (int i = 0; i < navs.Count; i++) navs[i].IsWorldSpace = state;
	}
	#endregion

	public static bool DebugMode = false;
	/// <summary>
	/// Shared by every navigator; the last entry is what NavigationManager.ActiveNavigator returns
	/// and where moves are sent.
	/// </summary>
	public static List<NavigatorVE> NavigatorStack = new();
	public static VisualElement CurrentElement;

	public NavigationModes _navigationMode;
	public ControlModes _controlMode;
	public string _elementFilter;
	public string _displayConditionName;
	public string _searchInOverride;
	public string _leftNavigatorName;
	public string _topNavigatorName;
	public string _rightNavigatorName;
	public string _bottomNavigatorName;
	public bool _clickOnMove;
	public bool _wrapBack;
	public bool _forgetLastFocus;
	public bool _inverseMove;
	public bool _anyPickingMode;
	public bool _skipValidity;
	public bool _isWorldSpace;
	public float _pivotOffsetX;
	public float _pivotOffsetY;
	public bool Initialized;
	/// <summary>
	/// The element last chosen by TryFocusElement or at attach; GetNextFocusable steps on from it
	/// and can restore it.
	/// </summary>
	public VisualElement FocusedElement;
	public Vector2Int SelectedCoordinate;
	public Action<VisualElement> FocusLostCallback;

	public static NavigationManager Manager { [MethodImpl(MethodImplOptions.NoInlining)] get { return NavigationManager.Instance; } }
	public static bool NavigationActive { [MethodImpl(MethodImplOptions.NoInlining)] get { return Manager.Enabled; } }

	public NavigationModes NavigationMode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _navigationMode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _navigationMode = value; } }
	public ControlModes ControlMode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _controlMode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _controlMode = value; } }
	public string SearchInOverride { [MethodImpl(MethodImplOptions.NoInlining)] get { return _searchInOverride; } [MethodImpl(MethodImplOptions.NoInlining)] set { _searchInOverride = value; } }
	public string ElementFilter { [MethodImpl(MethodImplOptions.NoInlining)] get { return _elementFilter; } [MethodImpl(MethodImplOptions.NoInlining)] set { _elementFilter = value; } }
	public string DisplayConditionName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _displayConditionName; } [MethodImpl(MethodImplOptions.NoInlining)] set { _displayConditionName = value; } }
	public string BottomNavigatorName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _bottomNavigatorName; } [MethodImpl(MethodImplOptions.NoInlining)] set { _bottomNavigatorName = value; } }
	public string RightNavigatorName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _rightNavigatorName; } [MethodImpl(MethodImplOptions.NoInlining)] set { _rightNavigatorName = value; } }
	public string TopNavigatorName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _topNavigatorName; } [MethodImpl(MethodImplOptions.NoInlining)] set { _topNavigatorName = value; } }
	public string LeftNavigatorName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _leftNavigatorName; } [MethodImpl(MethodImplOptions.NoInlining)] set { _leftNavigatorName = value; } }
	public bool ClickOnMove { [MethodImpl(MethodImplOptions.NoInlining)] get { return _clickOnMove; } [MethodImpl(MethodImplOptions.NoInlining)] set { _clickOnMove = value; } }
	public bool WrapBack { [MethodImpl(MethodImplOptions.NoInlining)] get { return _wrapBack; } [MethodImpl(MethodImplOptions.NoInlining)] set { _wrapBack = value; } }
	public bool ForgetLastFocus { [MethodImpl(MethodImplOptions.NoInlining)] get { return _forgetLastFocus; } [MethodImpl(MethodImplOptions.NoInlining)] set { _forgetLastFocus = value; } }
	public bool InverseMove { [MethodImpl(MethodImplOptions.NoInlining)] get { return _inverseMove; } [MethodImpl(MethodImplOptions.NoInlining)] set { _inverseMove = value; } }
	public bool AnyPickingMode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _anyPickingMode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _anyPickingMode = value; } }
	public bool SkipValidity { [MethodImpl(MethodImplOptions.NoInlining)] get { return _skipValidity; } [MethodImpl(MethodImplOptions.NoInlining)] set { _skipValidity = value; } }
	public bool IsWorldSpace { [MethodImpl(MethodImplOptions.NoInlining)] get { return _isWorldSpace; } [MethodImpl(MethodImplOptions.NoInlining)] set { _isWorldSpace = value; } }
	public float PivotOffsetX { [MethodImpl(MethodImplOptions.NoInlining)] get { return _pivotOffsetX; } [MethodImpl(MethodImplOptions.NoInlining)] set { _pivotOffsetX = value; } }
	public float PivotOffsetY { [MethodImpl(MethodImplOptions.NoInlining)] get { return _pivotOffsetY; } [MethodImpl(MethodImplOptions.NoInlining)] set { _pivotOffsetY = value; } }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnAttach(AttachToPanelEvent evt)
	{
		Initialized = false;
		// A FocusEvent on the navigator itself is forwarded through OnFocusSet to the remembered
		// FocusedElement.
		RegisterCallback<FocusEvent>(evt => OnFocusSet());

		// auto focus the first focusable child
		if (!NavigationActive) FocusedElement = GetNextFocusable(false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDetach(DetachFromPanelEvent evt)
	{
		if (NavigatorStack.Contains(this)) NavigatorStack.Remove(this);

		// When the detached navigator was CurrentElement, the new last entry of the stack is
		// enabled; with an empty stack, CurrentElement is cleared.
		if (CurrentElement == this)
		{
			// enable another nav in its place?
			if (NavigatorStack.Count > 0)
			{
				NavigatorStack[^1].Enable();
			}
			else
			{
				CurrentElement = null;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Enable(int delay = 10)
	{
		// Removing and then adding moves an already enabled navigator to the end of the stack,
		// making it the active one; it is not appended while it is CurrentElement.
		if (NavigatorStack.Contains(this)) NavigatorStack.Remove(this);
		if (CurrentElement != this) NavigatorStack.Add(this);

		OnBecameTopNav();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void EnableSilent()
	{
		Enable();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void EnableInternal()
	{
		EnableInternal(false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void EnableInternal(bool enterFromEnd)
	{
		if (Initialized)
		{
			var newElem = GetNextFocusable(enterFromEnd, true);
			if (newElem is null) return;
			TryFocusElement(newElem);
			return;
		}

		// try get the most recently focused one
		schedule.Execute(() =>
		{
			VisualElement nextFocus = GetNextFocusable(false, false, true) ?? GetNextFocusable(false);
			if (nextFocus == null) return;

			FocusedElement = nextFocus;

			if (TryFocusElement(nextFocus)) Log("Next elem success");
			else LogError("Failed, requeue");
		}).StartingIn(0);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Disable()
	{
		if (NavigatorStack.Contains(this)) NavigatorStack.Remove(this);

		DisableInternal();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DisableInternal()
	{
		if (CurrentElement == this) CurrentElement = null;
		Initialized = false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnBecameTopNav()
	{
		// In TabsOnly mode, or when a TabsForSwitching navigator starts keybind navigation, only
		// the manager is enabled and the stack keeps its other entries.
		if (ControlMode is ControlModes.TabsOnly || TryStartKeybindNavigation())
		{
			NavigationManager.Instance.Enable();
			if (CurrentElement == this) LogError($"First???");
			return;
		}

		// Every other path clears the whole stack, CurrentElement and the manager, leaves this
		// navigator as the only entry, and then focuses an element in it.
		CleanupAllNavigators();
		NavigatorStack.Add(this);

		EnableInternal();
	}

	#region Navigation
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool TryStartKeybindNavigation()
	{
		// not if its already initialized or in default mode
		if (Initialized || ControlMode is not ControlModes.TabsForSwitching) return false;

		// Next never reads the context. After switching a navigator to Vertical, Next calls this
		// method again, and that second pass performs the move.
		Next(new InputAction.CallbackContext());
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Next(InputAction.CallbackContext ctx)
	{
		// On a navigator that is not in Vertical mode, the first call only switches it to Vertical
		// and may start keybind navigation; the move itself happens on that nested call or on the
		// next one.
		if (NavigationMode is not NavigationModes.Vertical)
		{
			NavigationMode = NavigationModes.Vertical;
			TryStartKeybindNavigation();
			return;
		}

		if (ClickOnMove && FocusedElement is not null && FocusedElement.enabledSelf)
		{
			// With ClickOnMove, the focused element receives a pooled NavigationSubmitEvent before
			// the move; the using block returns the event to the pool.
			using (var evt = NavigationSubmitEvent.GetPooled())
			{
				evt.target = FocusedElement;
				FocusedElement.SendEvent(evt);
			}
		}

		if (ClickOnMove && InverseMove)
		{
			// Down with enterFromEnd true makes CustomMove pass reverse = true, so the search runs
			// from the end of the ordered candidates.
			CustomMove(Vector2Int.down, true);
		}
		else
		{
			switch (SearchInOverride)
			{
				// A null SearchInOverride also lands here, because no case matches null.
				default:
				case "":
					CustomMove(Vector2Int.down);
					break;
				case "Right":
					{
						// If FocusedElement is the same right after the move, the override is
						// cleared to null and the move repeats with the whole navigator as the
						// search root.
						VisualElement focusedNow = FocusedElement;
						CustomMove(Vector2Int.down);
						if (focusedNow is not null && focusedNow == FocusedElement)
						{
							SearchInOverride = null;
							CustomMove(Vector2Int.down);
						}
						break;
					}
				case "Left":
					CustomMove(Vector2Int.down);
					// Peeks at the next candidate; if its resolved left is greater than the
					// navigator's own, the override is reset to empty and the move repeats.
					VisualElement nextTarget = GetNextFocusable(false, true);
					if (nextTarget is not null && nextTarget.resolvedStyle.left > resolvedStyle.left)
					{
						SearchInOverride = "";
						CustomMove(Vector2Int.down);
					}
					break;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Prev(InputAction.CallbackContext ctx)
	{
		// Mirrors Next for Horizontal mode, moving toward Vector2Int.left, which also selects
		// LeftNavigatorName and a reversed search in CustomMove.
		if (NavigationMode is not NavigationModes.Horizontal)
		{
			NavigationMode = NavigationModes.Horizontal;
			TryStartKeybindNavigation();
			return;
		}

		if (ClickOnMove && FocusedElement is not null && FocusedElement.enabledSelf)
		{
			using (var evt = NavigationSubmitEvent.GetPooled())
			{
				evt.target = FocusedElement;
				FocusedElement.SendEvent(evt);
			}
		}

		if (ClickOnMove && InverseMove)
		{
			// Here enterFromEnd flips the reversal back: reverse becomes !true, which is false, so
			// the search runs forward.
			CustomMove(Vector2Int.left, true);
		}
		else
		{
			switch (SearchInOverride)
			{
				default:
				case "":
					CustomMove(Vector2Int.left);
					break;
				case "Right":
					{
						VisualElement focusedNow = FocusedElement;
						CustomMove(Vector2Int.left);
						if (focusedNow is not null && focusedNow == FocusedElement)
						{
							SearchInOverride = null;
							CustomMove(Vector2Int.left);
						}
						break;
					}
				case "Left":
					CustomMove(Vector2Int.left);
					VisualElement nextTarget = GetNextFocusable(true, true);
					// This branch compares resolved top, where Next compares left.
					if (nextTarget is not null && nextTarget.resolvedStyle.top > resolvedStyle.top)
					{
						SearchInOverride = "";
						CustomMove(Vector2Int.left);
					}
					break;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Move(Vector2Int dir)
	{
		// Only the sign of x matters: negative goes to Prev and positive to Next. A pure vertical
		// direction such as (0, -1) does nothing beyond a debug log.
		if (dir.x < 0)
		{
			Prev(new InputAction.CallbackContext());
		}
		else if (dir.x > 0)
		{
			Next(new InputAction.CallbackContext());
		}
		else if (DebugMode)
		{
			LogError("x must be set for move");
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Move(Vector2Int dir, NavigationModes temporaryNavigationMode)
	{
		// The saved mode is restored after the move, even if Next or Prev rewrote NavigationMode
		// to match their axis.
		NavigationModes prevTempMode = NavigationMode;
		NavigationMode = temporaryNavigationMode;
		Move(dir);
		NavigationMode = prevTempMode;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CustomMove(Vector2Int dir, bool enterFromEnd = false)
	{
		// Neighbour switching is tried only when another navigator is in the stack, because the
		// target must already be there.
		if (NavigatorStack.Count > 1)
		{
			Log($"+ {dir}?");
			if (TrySwitchNavigator(dir)) return;
		}
		// Only a pure left direction reverses the search, and enterFromEnd inverts the choice. For
		// example, left with false gives reverse true, and down with true also gives true.
		VisualElement newElem = GetNextFocusable((dir is { x: < 0, y: 0 }) ? !enterFromEnd : enterFromEnd, true);
		if (newElem is null) return;
		TryFocusElement(newElem);
	}
	#endregion

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnFocusSet()
	{
		if (FocusedElement is not null)
		{
			if ((FocusedElement as FocusCallbackVE) is FocusCallbackVE fce)
			{
				fce.OnFocused(this);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnFocusLost(VisualElement ve)
	{
		if ((ve as FocusCallbackVE) is FocusCallbackVE fce)
		{
			fce.OnUnfocused(this);
		}

		FocusLostCallback?.Invoke(ve);
	}

	#region Nav Ordering
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool TrySwitchNavigator(Vector2Int dir)
	{
		string targetID = GetNavigatorNameFromDirection(dir);
		// No name configured for this direction means no switch.
		if (targetID is null || targetID is "") return false;

		// Only navigators already in the stack can be targets; enabling the match moves it to the
		// end of the stack.
		NavigatorVE targetNve = NavigatorStack.FirstOrDefault(ve => ve != this && ve.name == targetID);
		if (targetNve is not null)
		{
			Log($"+ True");
			targetNve.Enable();
			return true;
		}
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetNavigatorNameFromDirection(Vector2Int dir)
	{
		// Only pure axis directions map to a name; a diagonal such as (1, 1), or zero, yields
		// null.
		return dir switch
		{
			Vector2Int { x: < 0, y: 0 } => LeftNavigatorName,
			Vector2Int { x: > 0, y: 0 } => RightNavigatorName,
			Vector2Int { x: 0, y: > 0 } => TopNavigatorName,
			Vector2Int { x: 0, y: < 0 } => BottomNavigatorName,
			_ => null
		};
	}
	#endregion

	#region Focusing
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool TryFocusElement(VisualElement ve)
	{
		// Validity is checked now, but the focus itself is deferred to the scheduler, so true
		// means the focus was queued, not that it was applied.
		if (!IsValidElementToFocus(ve)) return false;
		Log($"Trying to focus{ve.name}");

		schedule.Execute(() =>
		{
			// By the time the callback runs, the element may be detached; without a parent and
			// grandparent it is not focused and FocusedElement keeps its old value.
			if (ve.parent is null || ve.parent.parent is null)
			{
				LogError("Parent was null");
				return;
			}
			FocusedElement = ve;

			ve.Focus();

			Log(ve.pickingMode.ToString());
		});
		return true;
	}

	/// <summary>
	/// Gets every element that is valid to focus.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerable<VisualElement> GetMatchingElements()
	{
		// The query is lazy and filtered by IsValidElementToFocus; a non-empty ElementFilter also
		// requires that class. NavigationManager and FocusOverrideVE read navigator contents
		// through this method.
		IEnumerable<VisualElement> children = this.Query<VisualElement>().Where(IsValidElementToFocus).Build().AsEnumerable();
		if (ElementFilter is not null and not "")
		{
			children = children.Where(ve => ve.ClassListContains(ElementFilter));
		}
		return children;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public VisualElement GetSearchElement()
	{
		// Falls back to the navigator itself when the override is empty or no descendant has that
		// name.
		if (SearchInOverride is not null && SearchInOverride is not "" && this.Q(SearchInOverride) is VisualElement ve)
		{
			return ve;
		}
		return this;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public VisualElement GetNextFocusable(bool reverse, bool getFirstMatch = false, bool getLastFocused = false, bool getFromEnd = false)
	{
		// With getLastFocused, ForgetLastFocus returns null so EnableInternal falls back to a
		// fresh search, while a still-valid FocusedElement is refocused and returned.
		if (getLastFocused)
		{
			if (ForgetLastFocus) return null;
			if (FocusedElement is not null && IsValidElementToFocus(FocusedElement))
			{
				TryFocusElement(FocusedElement);
				return FocusedElement;
			}
		}

		VisualElement searchElem = GetSearchElement();

		// Fetch all "navigatable" elements
		IEnumerable<VisualElement> children;
		// With an ElementFilter, visibility is not required; without one, elements must be
		// visible. Both cases require enabledInHierarchy.
		if (ElementFilter is not null and not "")
		{
			children = searchElem.Query<VisualElement>().Where(ve => ve.enabledInHierarchy && ve.ClassListContains(ElementFilter)).ToList();
		}
		else
		{
			children = searchElem.Query<VisualElement>().Where(ve => ve.visible && ve.enabledInHierarchy).ToList();
		}
		// Sorting by area first means ties in the later stable sorts come out smallest first.
		var childs = children.Where(IsValidElementToFocus).OrderBy(ve => ve.layout.width * ve.layout.height).ToList();

		List<VisualElement> orderable = new(childs);

		Log($"Reversed {(reverse ? "true" : "false")}, nav {(NavigationActive ? "true" : "false")}, enterEnd {(getFromEnd ? "true" : "false")}");
		if (reverse) orderable.Reverse();

		// Horizontal mode orders by x, using worldBound unless IsWorldSpace selects contentRect.
		// Other modes order by sibling index, so elements under different parents that share an
		// index keep their earlier relative order.
		if (NavigationMode is NavigationModes.Horizontal)
		{
			if (reverse)
			{
				orderable = orderable.OrderByDescending(ve => (!IsWorldSpace) ? ve.worldBound.x : ve.contentRect.x).ToList();
			}
			else
			{
				orderable = orderable.OrderBy(ve => (!IsWorldSpace) ? ve.worldBound.x : ve.contentRect.x).ToList();
			}
		}
		else
		{
			if (reverse)
			{
				orderable = orderable.OrderByDescending(ve => ve.parent.IndexOf(ve)).ToList();
			}
			else
			{
				orderable = orderable.OrderBy(ve => ve.parent.IndexOf(ve)).ToList();
			}
		}

		if (orderable.Count == 0) return null;
		// getFromEnd reverses the final order, so the candidate at index 0 becomes the last one.
		if (getFromEnd) orderable.Reverse();

		VisualElement current = orderable[0];
		// Steps one past the focused element. In [A, B, C] with B focused the pick is C; with C
		// focused it is A when WrapBack is set, and C otherwise. With reverse the order is [C, B,
		// A], so from B the pick is A. A focused element that is not in the list leaves the first
		// entry.
		if (getFirstMatch && FocusedElement is not null)
		{
			int index = orderable.IndexOf(FocusedElement);
			if (index >= 0)
			{
				if (index + 1 < orderable.Count) current = orderable[index + 1];
				else if (WrapBack) current = orderable[0];
				else current = FocusedElement;
			}
		}

		Log($"{current.name}");
		return current;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public VisualElement FindElement(List<VisualElement> elements, bool reverse,
		bool getFirstMatch = false, bool firstAttempt = false)
	{
		if (elements == null || elements.Count <= 0)
		{
			Log($"+ no ele");
			return null;
		}

		List<VisualElement> ordered = new(elements);
		if (reverse) ordered.Reverse();

		// The focused element is skipped only when one exists, navigation is inactive and this is
		// not a first attempt. passedFocused starts true unless that skip applies and the focused
		// element is in the list.
		bool skipFocused = FocusedElement != null && !NavigationActive && !firstAttempt;
		bool passedFocused = !skipFocused || !ordered.Contains(FocusedElement);

		VisualElement elem = null;
		foreach (var ve in ordered)
		{
			if (skipFocused && ve == FocusedElement)
			{
				passedFocused = true;
				continue;
			}

			if (ve.pickingMode == PickingMode.Ignore)
			{
				LogError($"{ve.name} â!");
				continue;
			}

			// With [A, B, C], B focused, getFirstMatch set and skipping active, A is passed over,
			// B marks the focus as passed, and C is returned. Elements with picking mode Ignore
			// are never returned.
			if (!getFirstMatch || passedFocused)
			{
				Log($"+ ok: {ve.name}");
				elem = ve;
				break;
			}
		}
		Log($"{elem?.name}");
		return elem;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool HasValidFocusable()
	{
		// True when at least one visible descendant passes IsValidElementToFocus.
		IEnumerable<VisualElement> children = this.Query<VisualElement>().Visible().Where(IsValidElementToFocus).Build();
		return children.Count() > 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsValidElementToFocus(VisualElement ve)
	{
		// Picking mode Ignore always fails, and the override class alone is otherwise enough.
		// Failing that, the element must be focusable and either enabled or marked
		// NAVIGATOR_CAN_FOCUS_DISABLED. Unless it lacks a parent or grandparent, it must also not
		// carry one of Unity's slider part classes.
		return
			(ve.pickingMode != PickingMode.Ignore) &&
			(ve.ClassListContains(NAVIGATOR_FOCUS_OVERRIDE) ||
			(ve.focusable && (ve.enabledInHierarchy || ve.ClassListContains(NAVIGATOR_CAN_FOCUS_DISABLED)) &&
			(ve.parent == null || ve.parent.parent == null || (!ve.ClassListContains("unity-slider__dragger") &&
				!ve.ClassListContains("unity-slider__drag-container") &&
				!ve.ClassListContains("unity-slider__tracker")))));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool CheckCondition()
	{
		if (DisplayConditionName is not null && DisplayConditionName is not "")
		{
			// Searches the whole panel tree by name. A missing panel, a missing element or a
			// result that is not a StateVE counts as true; only a StateVE whose State is false
			// fails.
			var result = panel?.visualTree.Q(DisplayConditionName);
			Log($"Condition {DisplayConditionName}: {(result is StateVE sve ? sve.State.ToString() : "True")}");
			return result is not StateVE bve || bve.State;
		}
		return true;
	}
	#endregion

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Log(string s) { if (DebugMode) Debug.Log($"[{name}] {s}"); }
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void LogError(string s) { if (DebugMode) Debug.LogError($"[{name}] {s}"); }
}

#region Custom Navigator Traits
partial class NavigatorVE
{
	/// <summary>
	/// Declares the UXML attributes with their defaults, including wrap-back true, navigation-mode
	/// Vertical and pivot offsets of -32 and -2.
	/// </summary>
	public new class UxmlTraits : VisualElement.UxmlTraits
	{
		// Initialize the property descriptions with custom default values and reasonable restrictions
		public UxmlEnumAttributeDescription<NavigationModes> NavigationMode = new() { name = "navigation-mode", defaultValue = NavigationModes.Vertical };
		public UxmlEnumAttributeDescription<ControlModes> ControlMode = new() { name = "control-mode", defaultValue = ControlModes.Default };
		public UxmlBoolAttributeDescription ClickOnMove = new() { name = "click-on-move", defaultValue = false };
		public UxmlBoolAttributeDescription WrapBack = new() { name = "wrap-back", defaultValue = true };
		public UxmlBoolAttributeDescription ForgetLastFocus = new() { name = "forget-last-focus", defaultValue = false };
		public UxmlBoolAttributeDescription InverseMove = new() { name = "inverse-move", defaultValue = false };
		public UxmlBoolAttributeDescription AnyPickingMode = new() { name = "any-picking", defaultValue = false };
		public UxmlBoolAttributeDescription SkipValidity = new() { name = "skip-validity", defaultValue = false };
		public UxmlFloatAttributeDescription PivotOffsetX = new() { name = "pivot-offset-x", defaultValue = -32f };
		public UxmlFloatAttributeDescription PivotOffsetY = new() { name = "pivot-offset-y", defaultValue = -2f };
		public UxmlStringAttributeDescription ElementFilter = new() { name = "element-filter", defaultValue = "" };
		public UxmlStringAttributeDescription DisplayConditionName = new() { name = "display-condition-name", defaultValue = "" };
		public UxmlStringAttributeDescription SearchInOverride = new() { name = "search-in-override", defaultValue = "" };
		public UxmlStringAttributeDescription LeftNavigatorName = new() { name = "left-navigator-name", defaultValue = "" };
		public UxmlStringAttributeDescription TopNavigatorName = new() { name = "top-navigator-name", defaultValue = "" };
		public UxmlStringAttributeDescription RightNavigatorName = new() { name = "right-navigator-name", defaultValue = "" };
		public UxmlStringAttributeDescription BottomNavigatorName = new() { name = "bottom-navigator-name", defaultValue = "" };


		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
		{
			base.Init(ve, bag, cc);

			// set the values of your C# object here, like this:
			var nve = ve as NavigatorVE;

			// Writes the backing fields directly; the matching properties have no extra logic, so
			// the result is the same.
			nve._navigationMode = NavigationMode.GetValueFromBag(bag, cc);
			nve._controlMode = ControlMode.GetValueFromBag(bag, cc);
			nve._clickOnMove = ClickOnMove.GetValueFromBag(bag, cc);
			nve._wrapBack = WrapBack.GetValueFromBag(bag, cc);
			nve._forgetLastFocus = ForgetLastFocus.GetValueFromBag(bag, cc);
			nve._inverseMove = InverseMove.GetValueFromBag(bag, cc);
			nve._anyPickingMode = AnyPickingMode.GetValueFromBag(bag, cc);
			nve._pivotOffsetY = PivotOffsetY.GetValueFromBag(bag, cc);
			nve._pivotOffsetX = PivotOffsetX.GetValueFromBag(bag, cc);
			nve._skipValidity = SkipValidity.GetValueFromBag(bag, cc);
			nve._elementFilter = ElementFilter.GetValueFromBag(bag, cc);
			nve._displayConditionName = DisplayConditionName.GetValueFromBag(bag, cc);
			nve._searchInOverride = SearchInOverride.GetValueFromBag(bag, cc);
			nve._leftNavigatorName = LeftNavigatorName.GetValueFromBag(bag, cc);
			nve._topNavigatorName = TopNavigatorName.GetValueFromBag(bag, cc);
			nve._rightNavigatorName = RightNavigatorName.GetValueFromBag(bag, cc);
			nve._bottomNavigatorName = BottomNavigatorName.GetValueFromBag(bag, cc);
		}
	}
}
#endregion
