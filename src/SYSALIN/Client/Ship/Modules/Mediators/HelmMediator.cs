/*
 * Connects the helm module to the scene. When the module reports an arrival, impulseFlightEnded is
 * raised. While the mediator is enabled, a freed TakeoverChair reported by RepeaterChairRegistry
 * is passed on to the module. OnPowerStateChange switches between the offline and boot HUD groups.
 */
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Modules;
using UnityEngine;
using SYSALIN.Game.SpaceObjects;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    public class HelmMediator : AbstractModuleMediator<Helm>
    {
        [SerializeField] public UnityEvent impulseFlightEnded;

        [Header("Screen Offline Effect")]
        [SerializeField] public GameObject hudOfflineGroup;

        [Header("Screen Boot Up Effect")]
        [SerializeField] public GameObject hudBootGroup;

        public override void OnEnable()
        {
            base.OnEnable();

            // Subscribed in OnEnable and removed in OnDisable, so only an enabled helm hears chair
            // frees.
            RepeaterChairRegistry.Instance.ChairFreeListeners += OnChairFreed;
        }

        public void OnDisable()
        {
            RepeaterChairRegistry.Instance.ChairFreeListeners -= OnChairFreed;
        }

        public override void Start()
        {
            base.Start();

            if (Module == null)
                return;

            // Removing the handler first keeps at most one copy of it on the module.
            Module.OnArrivedAtDestination -= OnOrbitObjectArrivedAtDestination;
            Module.OnArrivedAtDestination += OnOrbitObjectArrivedAtDestination;
        }

        public void OnChairFreed(ChairBase chair)
        {
            // Chairs of any other type are ignored.
            if (chair is not TakeoverChair)
                return;

            //Call IF THE PLAYER FREED THE CHAIR
            Module?.OnPlayerFreedChair();
        }

        public void OnOrbitObjectArrivedAtDestination(IOrbitObject orbitObject)
        {
            impulseFlightEnded.Invoke();
        }

        public void OnPowerStateChange(bool isOn)
        {
            if (isOn)
            {
                // Power on with both groups hidden shows the boot group; otherwise the offline
                // group is hidden and the boot group is left as it is. Power off shows the offline
                // group and hides the boot group.
                if (!hudOfflineGroup.activeInHierarchy && !hudBootGroup.activeInHierarchy)
                {
                    hudBootGroup.SetActive(true);
                }
                else
                {
                    hudOfflineGroup.SetActive(false);
                }
            }
            else
            {
                hudOfflineGroup.SetActive(true);
                hudBootGroup.SetActive(false);
            }
        }
    }
}
