/*
 * MonoBehaviour for the logbook and token terminal. Start waits for a profile, session data and
 * player data, then finds the logbook root, adds a terminal tab with a team-chat notification
 * badge, subscribes to OnVisibilityChanged and builds the PerkTreeController. Toggle and
 * SetTerminalState open it by pushing the MENU state and raising OnVisibilityChanged(true) on a
 * short delay, and Toggle pops the state when the root is already shown. The visibility handler
 * calls SetEnabled and moves navigation between the main ribbon and the inner tabs. OnNext and
 * OnPrev cycle the gamepad highlight through the inner tabs while MENU is the current state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Input;
using SYSALIN.Ship.Object;
using Client;
using DG.Tweening;
using Gameplay.Chat;
using ResourceAssets;
using UI.Core;
using Client.Utils;
using UI.PilotHUD;
using UI.Token;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;

namespace UI.Codex
{
	public class LogBookManager : MonoBehaviour, IShowCursorSource, IInputActionMapRequest, NavigatableUI
	{
		/// <summary>
		/// Static, so it is shared by every instance. OnDestroy sets it to null, which clears all
		/// subscribers, not only this instance's.
		/// </summary>
		public static Action<bool> OnVisibilityChanged;

		public TokenTerminalEvents Events => SYSALIN.Ship.Object.Singleton<TokenTerminalEvents>.Instance;

		public InputActionAsset input => FederationInput.Instance.Controls.asset;

		public PerkTreeController treeController;

		public InputAction hideAction;

		public InputAction showAction;

		public InputAction controllerHideAction;

		public VisualElement root;

		public TabsRibbon _tabs;

		public NavigatorVE _mainRibbonNav;

		public UIDocument doc;

		/// <summary>
		/// While this is true, the Toggle(CallbackContext) overload ignores input. Toggle() resets
		/// it to false after the unlock check.
		/// </summary>
		public bool openedFromMainMenu;

		/// <summary>
		/// Holds the last value passed to SetEnabled.
		/// </summary>
		public bool _ready;

		public List<IActivateUpdate> updateItems = new List<IActivateUpdate>();

		public IEnumerator Start()
		{
			OpenFromMainMenu();
			// Waits frame by frame, in order, for the profile, then the session data, then the
			// player data.
			while (Client.ClientCache.Instance.CurrentProfile == null)
			{
				yield return null;
			}
			while (Client.GameState.SaveManager.Saves.SessionData == null)
			{
				yield return null;
			}
			while (Client.GameState.SaveManager.Saves.PlayerData == null)
			{
				yield return null;
			}
			doc = GetComponent<UIDocument>();
			root = doc.rootVisualElement.Q("logbook-root");
			TabsRibbon mainRibbon = doc.rootVisualElement.Q<TabsRibbon>("logbook-tabs-container");
			VisualElement tab = new VisualElement().AddClasses("logbook-tabs", "btn-tabs", "btn-tab-full-height");
			tab.Add(new VisualElement().AddClasses("logbook-tabs-icon", "token-terminal"));
			mainRibbon.AddTab(tab);
			_mainRibbonNav = mainRibbon.GetComponent<NavigatorVE>();
			_mainRibbonNav.OnEnterUI();
			// Only TEAM-context notifications update the badge, which is made visible and shows
			// the count i.
			SYSALIN.Ship.Object.Singleton<ChatManager>.Instance.RegisterNotificationListener(delegate(int i, UITextChatVEProxy x)
			{
				if (x.GetReferenceContext() == ChatContext.TEAM)
				{
					tab.Q("notification-box").style.display = DisplayStyle.Flex;
					tab.Q("notification-box").Q<Label>().text = i.ToString();
				}
			});
			Events.onPerkSelected += FinalizePerkTree;
			OnVisibilityChanged += delegate(bool x)
			{
				SetEnabled(x);
				if (x)
				{
					_mainRibbonNav._tabIsFocused = true;
					mainRibbon.Q().AddToClassList("hide-checkmarks");
					_mainRibbonNav.OnEnterUI();
				}
				else
				{
					_mainRibbonNav.OnLeaveUI();
					_tabs.GetComponent<NavigatorVE>()._tabIsFocused = true;
				}
				// OpenToken is called either way. If the first inner tab's "module-panel" is
				// visible, the node's active state is set to the opposite of x; otherwise it is
				// set to x.
				if (_tabs.tabs.Count >= 1 && _tabs.tabs[0] != null && _tabs.tabs[0].Q("module-panel") != null && _tabs.tabs[0].Q("module-panel").resolvedStyle.visibility == Visibility.Visible)
				{
					treeController.OpenToken();
					treeController._node.SetActiveState(!x);
				}
				else
				{
					treeController.OpenToken();
					treeController._node.SetActiveState(x);
				}
			};
			mainRibbon.PackTabs();
			_tabs = root.Q<TabsRibbon>();
			// Any inner tab selection enables both triggers and re-enters navigation on the main
			// ribbon.
			_tabs.OnTabSelection += delegate
			{
				FederationInput.Instance.Controls.UI.LeftTrigger.Enable();
				FederationInput.Instance.Controls.UI.RightTrigger.Enable();
				_mainRibbonNav.OnEnterUI();
			};
			ArrayExtensions.ForEach(doc.rootVisualElement.Query<TokenVE>("token").ToList().ToArray(), delegate(TokenVE item)
			{
				item.Setup();
			});
			_tabs.tabs[0].Q("divider").SetDisplay(state: false);
			treeController = new PerkTreeController();
			treeController._node = GetComponentInParent<ControlNode>();
			treeController.contentContainer = doc.rootVisualElement.Q("perk-details");
			treeController.noPerkSelected = doc.rootVisualElement.Q("no-perk-selected");
			treeController.levelManager = ScriptableSingleton<PerkLevelManager>.Instance;
			treeController.Setup(doc.rootVisualElement);
		}

		public void OnDestroy()
		{
			if (treeController != null)
			{
				Events.onPerkSelected -= FinalizePerkTree;
			}
			OnVisibilityChanged = null;
		}

		public void OnEnable()
		{
			hideAction.Enable();
			controllerHideAction.Enable();
			treeController.OnAssembleTree(null, null);
		}

		public void OnDisable()
		{
			treeController.OnDisassemble(null, null);
			hideAction.Disable();
			controllerHideAction.Disable();
		}

		public void Hide(InputAction.CallbackContext obj)
		{
			// Acts only when the action reads as pressed, and plays the close sound before
			// toggling.
			if (obj.ReadValueAsButton())
			{
				AudioManager.Instance.PlayUI_CloseTokenTerminal();
				Toggle();
			}
		}

		public void FinalizePerkTree()
		{
			Events.onSelectFocusModified?.Invoke(0);
			_mainRibbonNav._tabIsFocused = false;
		}

		public void Toggle(InputAction.CallbackContext obj)
		{
			if (obj.ReadValueAsButton() && !openedFromMainMenu)
			{
				Toggle();
			}
		}

		public void OpenFromMainMenu()
		{
			treeController.cachedRect = Rect.zero;
			treeController.cachedCoreBonusRect = Rect.zero;
			openedFromMainMenu = true;
		}

		public void Toggle()
		{
			// With the terminal locked, the method logs and returns without changing state or
			// openedFromMainMenu.
			if (!Client.GameState.SaveManager.Saves.SessionData.store.isTerminalUnlocked)
			{
				Debug.Log("Player does not currently have the CL-0 Token Terminal unlocked");
				return;
			}
			// Open versus closed is judged from the root's inline display. Flex means shown, so
			// MENU is popped. Otherwise MENU is pushed and OnVisibilityChanged(true) is raised 1
			// ms later on the root scheduler. This method never raises it with false.
			if (root.style.display == DisplayStyle.Flex)
			{
				StateManager.Instance.Pop();
			}
			else
			{
				StateManager.Instance.Push(StateManager.State.MENU);
				treeController.scheduler = doc.rootVisualElement.schedule.Execute(delegate()
				{
					OnVisibilityChanged?.Invoke(true);
				}).StartingIn(1L);
			}
			openedFromMainMenu = false;
		}

		public void SetEnabled(bool enable)
		{
			// Every call clears the selected module before showing or hiding.
			Events.OnModuleSelected(null);
			_ready = enable;
			if (enable)
			{
				root.style.display = DisplayStyle.Flex;
				return;
			}
			root.style.display = DisplayStyle.None;
			// Disabling also removes gamepad focus, clears the highlight listener and leaves
			// inner-tab navigation.
			GamepadHighlight.RemoveFocus<GamepadHighlightElement>();
			GamepadHighlight.RegisterHighlightListener(null);
			_tabs.GetComponent<NavigatorVE>().OnLeaveUI();
		}

		public void SetTerminalState(bool enableTerminal)
		{
			// Opening depends only on pending general messages and the unlocked terminal; the
			// argument is not read.
			if (PerkLevelManager.Instance.generalMessages.Count > 0 && Client.GameState.SaveManager.Saves.SessionData.store.isTerminalUnlocked)
			{
				StateManager.Instance.Push(StateManager.State.MENU);
				OpenFromMainMenu();
				// openedFromMainMenu is cleared inside the callback, 3 ms later, so Toggle input
				// is ignored until then.
				treeController.scheduler = doc.rootVisualElement.schedule.Execute(delegate()
				{
					openedFromMainMenu = false;
					OnVisibilityChanged?.Invoke(true);
				}).StartingIn(3L);
			}
		}

		public void OnEnterUI()
		{
			_tabs.FinishCallback();
			root.Q<TabsRibbon>().FinishCallback();
			GamepadHighlight.instance.ShowHighlightIndicator(isActive: true);
			GamepadHighlight.instance.OnHighlightChange(0);
		}

		public void OnLeaveUI()
		{
			_tabs.DoNotFinishCallback();
			root.Q<TabsRibbon>().DoNotFinishCallback();
			_tabs.GetComponent<NavigatorVE>().OnLeaveUI();
			GamepadHighlight.instance.ShowHighlightIndicator(isActive: false);
			GamepadHighlight.instance.OnHighlightChange(0);
		}

		public void OnNext(InputAction.CallbackContext a)
		{
			if (StateManager.State.MENU != StateManager.Instance.CurrentState)
			{
				return;
			}
			int num = _tabs.tabContainer.IndexOf(_tabs.tabContainer.Q(null, "") as Tab);
			// The next index wraps around, e.g. with 4 tabs, index 3 goes to 0.
			GamepadHighlight.instance.OnHighlightChange((num + 1) % _tabs.tabContainer.childCount);
			FocusSelectedContent();
			void FocusSelectedContent()
			{
				// If the selected content page holds a "perk-token-container", the first such
				// element under the root is focused. Otherwise the page's first Button gets the
				// highlight.
				if (_tabs._content.ElementAt(_tabs.selectedIndex).Q("perk-token-container") != null)
				{
					root.Q("perk-token-container").Focus();
				}
				else
				{
					GamepadHighlight.instance.RequestHighlightElement(_tabs._content.ElementAt(_tabs.selectedIndex).Q<Button>());
				}
			}
		}

		public void OnPrev(InputAction.CallbackContext a)
		{
			if (StateManager.State.MENU != StateManager.Instance.CurrentState)
			{
				return;
			}
			int num = _tabs.tabContainer.IndexOf(_tabs.tabContainer.Q(null, "") as Tab);
			// The previous index wraps backwards, e.g. with 4 tabs, index 0 goes to 3.
			GamepadHighlight.instance.OnHighlightChange(((num - 1 >= 0) ? (num - 1) : (_tabs.tabContainer.childCount - 1)) % _tabs.tabContainer.childCount);
			if (_tabs._content.ElementAt(_tabs.selectedIndex).Q("perk-token-container") != null)
			{
				root.Q("perk-token-container").Focus();
			}
			else
			{
				GamepadHighlight.instance.RequestHighlightElement(_tabs._content.ElementAt(_tabs.selectedIndex).Q<Button>());
			}
		}
	}
}
