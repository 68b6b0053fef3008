/*
 * Turns Input System move and stick callbacks into one-cell moves on the active navigator, which
 * is the last entry in NavigatorVE.NavigatorStack. Stick and discrete input both end in
 * OnMove(Vector2Int). That method marks a key as held, takes a new press index, moves once through
 * DoMove and hands CoroutineHelper a repeat callback that calls OnMove again. WaitingForKeyup and
 * _waitingForStickIdle are shared flags that are cleared on cancel, focus loss and device change.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;

partial class NavigatorVE
{
	#region Manager
	public class NavigationManager
	{
		#region Singleton
		public static NavigatorVE ActiveNavigator
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (NavigatorStack == null || NavigatorStack.Count == 0) return null;
				return NavigatorStack.Last();
			}
		}

		public static NavigationManager _instance;
		/// <summary>
		/// Created on first access, so every NavigatorVE reaches the same instance through
		/// NavigatorVE.Manager.
		/// </summary>
		public static NavigationManager Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (_instance == null)
				{
					_instance = new();
				}
				return _instance;
			}
		}

		public bool Enabled;
		public bool Paused;

		public bool _doingMove = false;
		public bool DoingMove
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _doingMove; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _doingMove = value; }
		}

		public bool WaitingForKeyup = false;

		public bool _waitingForStickIdle = false;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Enable()
		{
			if (Enabled) return;
			Enabled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Disable()
		{
			if (!Enabled) return;
			Enabled = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnMoveCancelled()
		{
			WaitingForKeyup = false;
			_waitingForStickIdle = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnFocusChanged(bool hasFocus)
		{
			if (!hasFocus)
			{
				WaitingForKeyup = false;
				_waitingForStickIdle = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnInputDeviceChanged()
		{
			WaitingForKeyup = false;
			_waitingForStickIdle = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnNavigatorToggle(InputAction.CallbackContext ctx)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StopKeybindNavigation(InputAction.CallbackContext ctx)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StopKeybindNavigation()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnStickMove(InputAction.CallbackContext ctx)
		{
			// A stick counts as moving only at magnitude 0.6 or more; below that the held flags
			// are cleared as for a released key.
			Vector2 value = ctx.ReadValue<Vector2>();

			// see if its not moving
			if (value.magnitude < _stickMoveThreshold)
			{
				OnMoveCancelled();
				return;
			}

			// Each axis is reduced to its sign, so (0.5, -0.7), with a magnitude of about 0.86,
			// becomes (1, -1).
			int x = value.x > 0 ? 1 : value.x < 0 ? -1 : 0;
			int y = value.y > 0 ? 1 : value.y < 0 ? -1 : 0;
			OnMove(new Vector2Int(x, y));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnMove(InputAction.CallbackContext ctx)
		{
			Vector2 value = ctx.ReadValue<Vector2>();
			// Rounds each axis, so (0.4, 0.6) becomes (0, 1).
			Vector2Int vec2 = new(Mathf.RoundToInt(value.x), Mathf.RoundToInt(value.y));

			OnMove(vec2);
		}

		public int _keyPressIndex = 0;
		public int _continuousHoldDelay = 300;
		public long _continuousHoldSpeed = 100;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnMove(Vector2Int vec2)
		{
			if (ActiveNavigator == null)
			{
				return;
			}

			Disable();

			WaitingForKeyup = true;

			if (vec2 != Vector2Int.zero && ActiveNavigator != null)
			{
				// Stays false only when every matching element either has NAVIGATOR_FOCUS_OVERRIDE
				// and is the navigator itself, or has no find-next-horizontal-selectable-override
				// class naming this navigator.
				WaitingForKeyup = !ActiveNavigator.GetMatchingElements().All(ve => 
					ve.ClassListContains(NAVIGATOR_FOCUS_OVERRIDE) &&
					(ve == ActiveNavigator) || !ve.GetAllClassesWithPrefix("find-next-horizontal-selectable-override")
					.Any(prefix => ve.GetClassNameWithoutPrefix(prefix) == ActiveNavigator.name));
			}

			// continuously move input
			int keyPress = ++_keyPressIndex;

			// try start nav?
			ActiveNavigator.TryStartKeybindNavigation();

			DoMove(vec2);

			// The repeat schedules OnMove again after _continuousHoldSpeed (100) ms on the active
			// navigator's scheduler. The condition passed to Pause becomes true once a later
			// OnMove has taken a higher _keyPressIndex or WaitingForKeyup has been cleared.
			Action action = () => ActiveNavigator.schedule.Execute(() => OnMove(vec2)).StartingIn(_continuousHoldSpeed);
			CoroutineHelper.FireAndForget(() => CoroutineHelper.Pause(() =>
			{
				Enable();
				action();
			}, () =>
			{
				WaitingForKeyup = false;
				Enable();
			}, () => keyPress < _keyPressIndex || !WaitingForKeyup, _continuousHoldDelay));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DoMove(Vector2Int vec2)
		{
			// Clamps each axis to -1..1, so (3, -2) becomes (1, -1); Move then acts only on the
			// sign of x.
			Vector2Int dir = new(Math.Max(-1, Math.Min(1, vec2.x)), Math.Max(-1, Math.Min(1, vec2.y)));

			ActiveNavigator.Move(dir);
		}

		public const float _stickMoveThreshold = 0.6f;
		public const float _stickIdleThreshold = 0.4f;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CanTrigger(bool stick = false)
		{
			return true;
		}
		#endregion
	}
	#endregion
}
