/*
 * Forwards the button's controlled value to the door, so each change of that value calls the
 * door's AutoUpdateDoorState.
 */
using SYSALIN.Client.Ship.Interactions;
using Gameplay.SpacePlatforms;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    public class SpacePlatformDoorButtonHook : MonoBehaviour
    {
        public SpacePlatformPoweredDoor Door;
        [SerializeField] public SwitchClicker button;
        
        public void Awake()
        {
            button.ControlledValue.OnValueChange += Door.AutoUpdateDoorState;
        }

        /// <summary>
        /// Unity calls Reset in the editor, filling Door from this object.
        /// </summary>
        public void Reset()
        {
            Door = GetComponent<SpacePlatformPoweredDoor>();
        }
    }
}
