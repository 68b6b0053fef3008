/*
 * Binds the local player's HUD controller to this element: the controller refreshes every frame
 * and is disposed on destroy. The keybinds container is found by name in this object's UIDocument
 * when the component starts.
 */
using UnityEngine;
using UI.Core;
using UnityEngine.UIElements;
using SYSALIN.Client.Player.Interactions;

namespace UI.MainHUD
{
    public partial class PlayerHUD : HUDElement
    {
        public LocalPlayerHUDView view;
        public LocalPlayerHUDController controller;
        public VisualElement keybindsContainer;
        public bool _keyBindVisible = false;

        public void Start()
        {
            AssignControllerValues();

            // keybindsContainer stays null until this runs, so SetKeybindsVisibility depends on
            // Start having happened first.
            keybindsContainer = GetComponent<UIDocument>().rootVisualElement.Q<VisualElement>("KeybindsContainer");
        }

        public void Update()
        {
            controller.UpdateValues();
        }

        public void OnDestroy()
        {
            // The controller is disposed only when both customHealth and atmosphereData are set.
            if (controller?.customHealth != null && controller.atmosphereData != null)
            {
                controller.Dispose();
            }
        }

        public void SetKeybindsVisibility(bool showKeybinds)
        {
            keybindsContainer.SetDisplay(showKeybinds);
        }
    }
}
