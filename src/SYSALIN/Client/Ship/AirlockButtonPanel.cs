/*
 * Connects an airlock's physical control panel to its Airlock. Initialize, called by the airlock,
 * hooks up the lock switch, the pressurization switch and the two door buttons. A door press
 * passes through a chain of checks before the door is toggled. UpdateDiodes shows the airlock's
 * pressure, safety and door states on the label, diodes, lock switch and button outlines. Door
 * lookups read the controller's AirlockDoors dictionary rather than the airlock's own list.
 */
using Knife.HDRPOutline.Core;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.Ship.Views;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
using TMPro;
using UnityEngine;
using UnityEngine.UIElements;

namespace SYSALIN.Client.Ship
{
    public class AirlockButtonPanel : MonoBehaviour
    {
        [SerializeField] public ClickerInteractable toggleInnerDoorButton;
        [SerializeField] public ClickerInteractable toggleOuterDoorButton;
        [SerializeField] public SwitchClicker pressurizationSwitch;
        [SerializeField] public TMP_Text pressureLabel;
        [SerializeField] public GameObject[] pressurizationMarker;

        [SerializeField] public Diode diodeInnerDoor;
        [SerializeField] public Diode diodeOuterDoor;
        [SerializeField] public Diode diodePressurizationInProgress;
        [SerializeField] public OutlineObject outlineInnerDoor;
        [SerializeField] public OutlineObject outlineOuterDoor;
        [SerializeField] public Color isEnabledColor;
        [SerializeField] public Color isDisabledColor;
        
        [SerializeField] public SwitchClicker doorLockSwitch;
        [SerializeField] public Diode safetyOnDiode;
        [SerializeField] public Diode safetyOffDiode;
        [SerializeField] public Transform pressureSliderRoot;
        [SerializeField] public Diode diodePressureSlider;

        public Airlock _airlock;
        public AirlockController _airlockShipController;
    
        /// <summary>
        /// Pressure seen by the last UpdateDiodes. It starts at 0, so the slider state is first
        /// recomputed only once the pressure differs from 0.
        /// </summary>
        public float _lastPressure = 0f;

        public void Initialize(Airlock airlock)
        {
            _airlock = airlock;
            // Must be set before any handler runs, because every door lookup reads
            // _airlockShipController.
            _airlockShipController = _airlock.GetComponent<AirlockController>();
            doorLockSwitch.onSwitched.AddListener(OnDoorLockSwitchFlipped);
            // The switch's new value is ignored: each flip starts a run with the controller's
            // NextPressurizationType.
            pressurizationSwitch.onSwitched.AddListener((isPressurizing) => {OnPressurizationSwitchFlipped();});
            toggleInnerDoorButton.onInteracted.AddListener((() =>
            {
                OnDoorButtonPressed(AirlockDoorType.Interior);
            }));
            toggleOuterDoorButton.onInteracted.AddListener((() =>
            {
                OnDoorButtonPressed(AirlockDoorType.Exterior);
            }));
        }

        public void OnDoorLockSwitchFlipped(bool safetyOn)
        {
            _airlock.SetDoorSafety(safetyOn);
        }
    
        public void OnAirlockStateChanged()
        {
            UpdateDiodes();
        }

        public void UpdateDiodes()
        {
            // update pressure
            pressureLabel.text = $"{(int) (_airlock.Pressure * 100)}%";

            // set diodes
            safetyOnDiode.On = _airlock.IsSafetyEnabled;
            safetyOffDiode.On = !_airlock.IsSafetyEnabled;

            diodeInnerDoor.On = GetAirlockDoorOfType(AirlockDoorType.Interior).IsOpen;
            diodeOuterDoor.On = GetAirlockDoorOfType(AirlockDoorType.Exterior).IsOpen;

            // The lock switch is set from the diode, which keeps it in step with the airlock even
            // when safety was changed elsewhere.
            doorLockSwitch.IsOn = safetyOnDiode.On;
        
            UpdateButtonOutline(outlineInnerDoor, diodeInnerDoor.On);
            UpdateButtonOutline(outlineOuterDoor, diodeOuterDoor.On);
            
            if (_lastPressure != _airlock.Pressure)
                SetSliderColor();

            _lastPressure = _airlock.Pressure;
            
        }
    
        public void UpdateButtonOutline(OutlineObject outline, bool enableOutline)
        {
            outline.TargetWidth = enableOutline ? 2f : 0f;
            outline.enabled = enableOutline;
        }

        public void SetSliderColor()
        {
            // Enabled only at full pressure or above. Anything below 1 hides the slider root and
            // uses the disabled color.
            bool isEnabled = !(_airlock.Pressure < 1);
            pressureSliderRoot.gameObject.SetActive(isEnabled);
            pressureLabel.color = isEnabled ? isEnabledColor : isDisabledColor;
        }

        public void OnPressurizationSwitchFlipped()
        {
            // Start the pressurization process in the airlock.
            _airlock.StartPressurization(_airlock.airlockController.NextPressurizationType);
        }
    
        public void OnDoorButtonPressed(AirlockDoorType type)
        {
            var airlockDoor = GetAirlockDoorOfType(type);

            if (airlockDoor == null) return;

            // While the local player stands in the outer area, the exterior button can only close
            // an open exterior door; pressing it while that door is closed does nothing.
            if (airlockDoor.airlockDoorType == AirlockDoorType.Exterior && _airlock.IsPlayerInOuterArea(NetworkWorld.GetLocalPlayer))
                if(_airlock.IsExteriorDoorOpen() == false)
                    return;

            // Doors that are locked or still moving ignore presses.
            if (airlockDoor.IsSafetyOn) return;

            if (airlockDoor.IsTransitioning) return;

            // The interior door cannot be toggled while the exterior one is open. Pressing the
            // exterior button instead sets the interior door shut before toggling the exterior
            // one.
            if (airlockDoor.airlockDoorType == AirlockDoorType.Interior)
            {
                var exteriorDoor = GetAirlockDoorOfType(AirlockDoorType.Exterior);

                if (exteriorDoor != null && exteriorDoor.IsOpen)
                    return;
            }
            else if (airlockDoor.airlockDoorType == AirlockDoorType.Exterior)
            {
                var interiorDoor = GetAirlockDoorOfType(AirlockDoorType.Interior);

                if (interiorDoor != null) interiorDoor.IsOpen = false;
            }

            ToggleDoor(airlockDoor);
        }

        public AirlockDoor GetAirlockDoorOfType(AirlockDoorType type)
        {
            if (_airlock.airlockDoors == null) return null;
            // The null check reads the airlock's list, but the search walks the controller's
            // dictionary and returns the first door of the type. A match that fails the null test
            // logs an error, and the search continues.
            foreach (var tKVP in _airlockShipController.AirlockDoors)
            {
                if (tKVP.Value.airlockDoorType == type)
                {
                    if (tKVP.Value as AirlockDoor != null)
                        return tKVP.Value;
                    Debug.LogError("AirlockDoor was supposed to exist, but didn't. :((((((");
                }

            }
            return null;
        }

        public bool IsAnyAirlockDoorOpen()
        {
            if (_airlock.airlockDoors == null) return false;

            // True as soon as any door in the controller's dictionary is open.
            foreach (var tKVP in _airlockShipController.AirlockDoors)
            {
                if (tKVP.Value.IsOpen)
                    return true;
            }

            return false;
        }

        public void ToggleDoor(AirlockDoor door)
        {
            if (door == null) return;
            // Flips the door without any of the checks in OnDoorButtonPressed, so callers must
            // make those checks first.
            door.IsOpen = !door.IsOpen;
        }
    }
}
