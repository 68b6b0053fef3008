/*
 * A settings row that shows a StringListSetting as a DropdownField whose choices come from a
 * comma-separated UXML attribute. Init splits the choices and binds the setting, picking a choice
 * writes its index back, and Reload shows the stored index without writing. A pointer press on the
 * field's input area focuses a navigator made for this row and records the dropdown as the last
 * opened menu, either at once or on a later scheduler tick.
 */
using System;
using System.Linq;
using UI.Core;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using static SharedAssets.AudioTuning_Data.UIAudio.SOUND;

namespace UI.Settings
{
    public partial class DropdownSettingEntryVE : SettingEntryVE
    {
        public const string SETTINGS_ENTRY_TYPE_DROPDOWN = "settings-entry-type__dropdown";
        public const string SETTINGS_DROPDOWN = "settings-dropdown";

        /// <summary>
        /// Comma-separated choice text set from the choices attribute by the traits.
        /// </summary>
        public string _choices;

        public DropdownField dropdown;
        public StringListSetting settings;
        public bool initialized;
        public NavigatorVE _dropdownNav;
        public bool DropDownOpen;
        /// <summary>
        /// Handle to the deferred Clicked call made by WaitForPointerUp.
        /// </summary>
        public IVisualElementScheduledItem pointerUpWaitSchedule;

        public string Choices
        {
            get => _choices;
            set
            {
                _choices = value;
            }
        }

        public override void SetupContainers()
        {
            base.SetupContainers();

            schedule.Execute(() => focusable = true).ExecuteLater(2);

            dropdown = inputContainer.CreateChildWithUSS<DropdownField>(SETTINGS_DROPDOWN, this);
            dropdown.label = "";

            // Register navigator in preparation if input method switches
            _dropdownNav = new NavigatorVE(Array.Empty<FocusableVE>(), null, false, false);
            _dropdownNav.SetupEvents();
            _dropdownNav.SetupMouseEvents();
            SaveSystem.SaveSystem.RegisterVENavigator(_dropdownNav);
            _dropdownNav.Focus();


            dropdown.RegisterValueChangedCallback(OnValueChanged);

            // Only presses on the input area are handled, not presses on the whole row.
            var expansionContainer = dropdown.Q<VisualElement>(className: DropdownField.inputUssClassName);
            expansionContainer.RegisterCallback<PointerDownEvent>(OnDropdownPointerDown);
        }

        public void OnDropdownPointerDown(PointerDownEvent evt)
        {
            // While closed, Clicked runs on a later scheduler tick; while open it runs at once and
            // propagation stops so the field does not handle the press.
            if (!DropDownOpen)
            {
                WaitForPointerUp();
            }
            else
            {
                Clicked();
                evt.StopImmediatePropagation();
            }
        }

        public void Clicked()
        {
            _dropdownNav.Focus();
            _dropdownNav.SaveLastOpenedMenuData(dropdown);
        }

        public void WaitForPointerUp()
        {
            pointerUpWaitSchedule = schedule.Execute(Clicked).StartingIn(0);
        }

        public void DropdownBoxDetached(DetachFromPanelEvent evt)
        {
            dropdown.Q<VisualElement>(className: DropdownField.inputUssClassName).UnregisterCallback<PointerDownEvent>(OnDropdownPointerDown);

            UnregisterCallback<UnityEngine.UIElements.PointerUpEvent>(evt => OnClickUp());
            UnregisterCallback<PointerUpEvent>(OnClickUp);
        }

        public void OnClickUp(PointerUpEvent evt)
        {
            Debug.Log("Click up passed over");
            settings.SetDefault(settings.ReadValue());

            UnregisterCallback<PointerUpEvent>(OnClickUp);
        }

        public void OnClickUp()
        {
            Debug.Log("Click up passed over");
            settings.SetDefault(settings.ReadValue());

            UnregisterCallback<PointerUpEvent>(evt => OnClickUp());
        }

        public void DropdownClosedViaCancel(InputAction.CallbackContext callbackContext)
        {
            UnregisterCallback<PointerUpEvent>(evt => OnClickUp());
        }

        public void OnValueChanged(ChangeEvent<string> evt)
        {
            // Stores the position of the chosen item in the choices list, not its text.
            settings.WriteValue(dropdown.index);
        }

        public override void Init(ISetting s)
        {
            if (dropdown == null)
                SetupContainers();

            setting = s as StringListSetting;

            // Split keeps surrounding spaces, so "Low, High" gives "Low" and " High"; a null
            // Choices throws here.
            var choices = Choices.Split(',');
            dropdown.choices = choices.ToList();
            // Both fields hold the same cast, and both are null when s is not a StringListSetting.
            settings = setting as StringListSetting;
        }

        /// <summary>
        /// Shows the setting's selected choice.
        /// </summary>
        public override void Reload()
        {
            // An index of -1 or past the last choice leaves the shown value as it is;
            // SetValueWithoutNotify keeps OnValueChanged from writing it back.
            if (settings != null && settings.Index >= 0 && settings.Index < dropdown.choices.Count)
                dropdown.SetValueWithoutNotify(dropdown.choices[settings.Index]);
        }

        /// <summary>
        /// Closes the dropdown menu if it's open.
        /// </summary>
        /// <param name="removeFromHierarchy">True if the menu should be removed from the visual tree. This should only be called when the dropdown is detached
        /// from its parent panel so the callback isn't invoked.</param>
        public void CloseDropDown(bool removeFromHierarchy = true)
        {
            var activeDropdownElement = GetActiveDropdownElement();

            if (removeFromHierarchy && activeDropdownElement != null)
            {
                activeDropdownElement.RemoveFromHierarchy();
            }

            ManageCloseSubscriptions(false);

            // Schedule closed event to run after the next render
            schedule.Execute(PublishDelayedDropdownClosed);
        }

        /// <summary>Get the element currently used to display the dropdown menu, if it is visible.</summary>
        /// <returns>Returns the element currently used to display the dropdown menu. Null if the dropdown is not visible.</returns>
        public VisualElement GetActiveDropdownElement()
        {
            // Walks up from the dropdown field to the first element this row's panel contains;
            // with no panel, or no element of the chain in the tree, the result is null.
            VisualElement dropdown = this.dropdown;
            while (dropdown != null)
            {
                if (panel != null && panel.visualTree.Contains(dropdown))
                {
                    return dropdown;
                }
                dropdown = dropdown.parent;
            }
            return null;
        }

        public void ManageCloseSubscriptions(bool subscribe)
        {
        }

        public void PublishDelayedDropdownClosed()
        {
        }

        public new class UxmlFactory : UxmlFactory<DropdownSettingEntryVE, DropdownSettingEntryTraits> { }

        public class DropdownSettingEntryTraits : SettingEntryTraits
        {
            public UxmlStringAttributeDescription choices = new UxmlStringAttributeDescription { name = "choices" };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                var ate = (DropdownSettingEntryVE)ve;

                ate.Choices = choices.GetValueFromBag(bag, cc);
            }
        }
    }
}
