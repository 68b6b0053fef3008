/*
 * Base for platform objects that switch with a power drain. On Start it subscribes SetState to the
 * drain's IsOn change event, unless ignorePowerSystem is set. SetState routes to the virtual
 * PowerOn or PowerOff and then raises OnPowerChangeHandler. Subclasses override PowerOn and
 * PowerOff and call the base to keep powered and the UnityEvents in step.
 */
using Gameplay.Power;
using Gameplay.Tags;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Gameplay.SpacePlatforms
{
    public interface ISpacePlatformPoweredObject
    {
        public void PowerOn();
        public void PowerOff();
    }

    public partial class SpacePlatformPoweredObject : MonoBehaviour, ISpacePlatformPoweredObject, IPowerDrainUser
    {
        #region Properties
        [SerializeField] public bool ignorePowerSystem = false;
        [SerializeField] public bool startOff = false;
        /// <summary>
        /// Keeps values saved under the former field name.
        /// </summary>
        [FormerlySerializedAs("cty")] [SerializeField] public PowerDrain powerDrain;
        [SerializeField] public UnityEvent onPoweredOn;
        [SerializeField] public UnityEvent onPoweredOff;
        #endregion
        #region Tags
        public CsTag[] Tags = new CsTag[] { new () { name = "Power" } };
        #endregion
        
        #region State
        /// <summary>
        /// Starts false and changes only through the base PowerOn and PowerOff.
        /// </summary>
        public bool powered = false;
        #endregion

        public PowerDrain PowerDrain
        {
            get
            {
                return powerDrain;
            }
            set
            {
                powerDrain = value;
            }
        }

        /// <summary>
        /// Powered when the drain uses at least what it wants: using 3 of 5 gives false, 5 of 5
        /// gives true.
        /// </summary>
        public bool IsPowered => PowerDrain.PowerUsed() >= PowerDrain.PowerWanted.Value;
        public void Reset()
        {
            // Unity calls Reset in the editor. This searches this object and its children, and
            // when several drains exist the last one found is kept.
            foreach (Gameplay.Power.PowerDrain drain in gameObject.GetComponentsInChildren<Gameplay.Power.PowerDrain>())
            {
                if (drain != null)
                {
                    PowerDrain = drain;

                }
                else
                {
                    Debug.LogWarning("Reset was unable to find Power Drain");
                }
            }
        }
        
        public void Start()
        {
            if (ignorePowerSystem == false)
            {
                PowerDrain.IsOn.OnChange += SetState;
            }

            // Runs after subscribing, so a start-off object is forced off at Start whatever the
            // drain's current state.
            if (startOff == true)
            {
                PowerOff();
            }
        }


        public void SetState(bool isOn)
        {
            if (isOn)
            {
                PowerOn();
            }
            else
            {
                PowerOff();

            }
            OnPowerChangeHandler?.Invoke(isOn);
        }

        public virtual void PowerOn()
        {
            powered = true;
            onPoweredOn.Invoke();
        }
        
        public virtual void PowerOff()
        {
            powered = false;
            onPoweredOff.Invoke();
        }
        
        public override string ToString()
        {
            return $"{base.ToString()}, ignorePowerSystem = {ignorePowerSystem}, startOff = {startOff}, powerDrain = {powerDrain}, onPoweredOn = {onPoweredOn}, onPoweredOff = {onPoweredOff}, Tags = {Tags}, powered = {powered}, PowerDrain = {PowerDrain}";
        }
    }
}
