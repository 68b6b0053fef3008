/*
 * Launcher slot in the pilot HUD that shows either the icon of its loaded payload or an empty
 * marker. Init builds the two icon elements. It must run before SetPayload and SetSelected, which
 * use those elements directly.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Player;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Objects;
using JetBrains.Annotations;
using Opsive.UltimateCharacterController;
using PlayFab.DataModels;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
    public partial class LauncherVE : StateVE
    {
        public const string LAUNCHER_STATE_STYLE = "launcher-state";

        public VisualElement _payloadIcon;
        public VisualElement _emptyIcon;

        public enum LauncherSelectedState
        {
            NotSelected,
            Selected
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(CarryableObject payload)
        {
            _payloadIcon = new VisualElement();
            // Added through hierarchy rather than Add, so the icons sit directly under this
            // element regardless of any content container.
            hierarchy.Add(_payloadIcon);

            _emptyIcon = new VisualElement();
            hierarchy.Add(_emptyIcon);

            SetPayload(payload);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPayload(CarryableObject payload)
        {

            // This is Unity's null check: a missing or destroyed payload shows only the empty
            // icon.
            if (!payload)
            {
                _payloadIcon.visible = false;
                _emptyIcon.visible = true;
                return;
            }

            // A payload without an icon hides both elements, which leaves the slot blank rather
            // than showing it as empty.
            if (!payload.ItemData.Icon)
            {
                if (_payloadIcon != null)
                    _payloadIcon.visible = false;
                if (_emptyIcon != null)
                    _emptyIcon.visible = false;
                return;
            }

            _payloadIcon.visible = true;
            _emptyIcon.visible = false;
            _payloadIcon.style.backgroundImage = payload.ItemData.Icon.texture;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSelected(bool isSelected)
        {
            // Selection is expressed only as the launcher-state class on the payload icon, so the
            // stylesheet decides how it looks.
            _payloadIcon.EnableInClassList(LAUNCHER_STATE_STYLE, isSelected);
        }
    }
}
