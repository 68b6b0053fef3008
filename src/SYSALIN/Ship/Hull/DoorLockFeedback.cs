using Knife.HDRPOutline.Core;
using UnityEngine;


using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Client.Ship.Views;
using SYSALIN.Client.Ship.Interactions;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Mirrors a DoorActor's lock state on outlines, diodes and two visual groups; expects a
    /// DoorActor on the same object.
    /// </summary>
    public class DoorLockFeedback : MonoBehaviour
    {
        [SerializeField] public OutlineObject[] outlines;
        [SerializeField] public Color isInteractiveColor;
        [SerializeField] public Color isLockedColor;

        [Space(10)]
        [SerializeField] public Diode[] diodes;

        [SerializeField] public GameObject lockedVisuals;
        [SerializeField] public GameObject unlockedVisuals;

        public DoorActor _door;

        public void Awake()
        {
            _door = GetComponent<DoorActor>();
        }

        /// <summary>
        /// Subscribes in Start, not Awake, so the door's AbstractDoor can be set up in its own
        /// Awake first.
        /// </summary>
        public void Start()
        {
            _door.Door.OnDoorLockStateChanged += OnDoorLockStateChanged;
        }

        public void OnDestroy()
        {
            _door.Door.OnDoorLockStateChanged -= OnDoorLockStateChanged;
        }

        /// <summary>
        /// Visuals change only on a lock-state event; nothing sets them at startup.
        /// </summary>
        public void OnDoorLockStateChanged(AbstractDoor door, bool isLocked)
        {
            UpdateDiodeStates(isLocked);
        }

        /// <summary>
        /// Exactly one of lockedVisuals and unlockedVisuals is active afterward, and every outline
        /// and diode gets the same color.
        /// </summary>
        public void UpdateDiodeStates(bool isLocked)
        {
            Color color;
            if (isLocked)
            {
                color = isLockedColor;
                lockedVisuals.SetActive(true);
                unlockedVisuals.SetActive(false);
            }
            else
            {
                color = isInteractiveColor;
                lockedVisuals.SetActive(false);
                unlockedVisuals.SetActive(true);
            }

            foreach (var outline in outlines)
            {
                outline.Color = color;
            }

            foreach (var diode in diodes)
            {
                diode.SetColor(color);
            }
        }
    }
}
