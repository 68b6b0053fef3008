using System;
using UnityEngine.UIElements;

namespace UI.Popup
{
    /// <summary>
    /// Popup with cancel, discard and apply buttons. All three close it after any event is raised.
    /// </summary>
    public partial class ApplyPopup : Popup
    {
        #region Event Handlers
        private Action _onApplied;
        private Action _onDiscarded;

        /// <summary>
        /// Raises when the user clicks on the "Apply" button of the popup.
        /// </summary>
        public event Action OnApplied
        {
            add => _onApplied += value;
            remove => _onApplied -= value;
        }

        /// <summary>
        /// Raises when the user clicks on the "Discard" button of the popup.
        /// </summary>
        public event Action OnDiscarded
        {
            add => _onDiscarded += value;
            remove => _onDiscarded -= value;
        }
        #endregion

        public Button _cancel;
        public Button _discard;
        public Button _apply;

        /// <summary>The root of the popup's markup, which holds its buttons.</summary>
        public VisualElement _popup => doc.rootVisualElement;

        /// <summary>Closes the popup, as the cancel button does.</summary>
        public void HideButton() => OnExit();

        public override void OnUpdate()
        {

        }

        /// <summary>
        /// The popup markup must contain its navigator (apply-popup-nav) and buttons named cancel,
        /// discard and apply, or the click subscriptions below fail.
        /// </summary>
        public override void OnInitialize()
        {
            popupNav = _popup.Q<NavigatorVE>("apply-popup-nav");

            _cancel = _popup.Q<Button>("cancel");
            _cancel.clicked += HideButton;


            _discard = _popup.Q<Button>("discard");
            _discard.clicked += Discarded;


            _apply = _popup.Q<Button>("apply");
            _apply.clicked += Applied;
        }

        public void Applied()
        {
            // The listeners run before the popup hides, so they still see it open.
            _onApplied?.Invoke();

            HideButton();
        }

        public void Discarded()
        {
            _onDiscarded?.Invoke();

            HideButton();
        }
    }
}
