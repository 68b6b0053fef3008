/*
 * Base for popups that act as menu screens on a navigator stack. Open initializes, pushes and
 * shows the popup. OnExit pops it and also closes the menu controller's top screen when that
 * screen is this popup. While open, the popup holds game input control, and the Exit Menu button
 * closes it.
 */
using System;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Popup
{
	public abstract class Popup : MenuScreen
	{
		public UIDocument doc;

		public NavigatorVE popupNav;

		public Action OnCanceled;

		public UILocalizationProvider localization;
		
		public override void OnInitialize()
		{
		}

		/// <summary>
		/// Sets the popup up on first use, puts it on the navigator's stack and shows it.
		/// </summary>
		public void Open()
		{
			Initialize();
			OnEnter();
			SetVisibility(true);
		}

		public void RegisterButtonNAction(Button button, Action action)
		{
			button.clicked += action;
		}

		public override void SetVisibility(bool visible)
		{
			if (visible)
			{
				// Activates the object before the document is touched; sorting order 255 draws it
				// above other documents, and hiding sets -1 and deactivates last.
				gameObject.SetActive(true);
				doc.sortingOrder = 255;
				doc.rootVisualElement.visible = true;
				localization.RefreshLocalization();
			}
			else
			{
				doc.sortingOrder = -1;
				doc.rootVisualElement.visible = false;
				gameObject.SetActive(false);
			}
		}
		
		public virtual void Canceled()
		{
			OnCanceled?.Invoke();
			OnExit();
		}
		
		#region MenuScreen
		
		public override void OnEnter()
		{
			bool addToStack = true;
			// A popup already on top is force-exited and this one is pushed; a non-popup screen on
			// top is replaced through SetCurrent instead of being stacked.
			if (popupNav.TryGetCurrent(out var current))
			{
				if (current is Popup p)
					OnExit(true);
				else
					addToStack = false;
			}

			if (addToStack)
				popupNav.PushLast(this);
			else
				popupNav.SetCurrent(this);
				
			GameInput.overrideControl = this;
		}
		
		public override bool OnExit(bool force = false)
		{
			if (popupNav.TryPopCurrent(force, out var current))
			{
				// Input control is released only when the pop succeeded.
				GameInput.overrideControl = null;
				// A popup the menu stack opened leaves it too, so the screen beneath shows again.
				var menus = MenuScreenController.Instance;
				if (menus != null && menus._openMenuScreens?.TopScreen() == this)
					menus.CloseTop(force);
				return true;
			}
			
			return false;
		}

		public override void OnUpdate()
		{
			if(GameInput.GetButtonDown("Exit Menu"))
				OnExit();
		}

		public override void RequestExitMenu()
		{
			OnExit();
		}
		
		#endregion
	}
}
