/*
 * Refills the local player's oxygen attribute while three flags all hold: click held, chair
 * occupied and power on. The click and chair flags change only through the public handler methods.
 * The power flag follows the PowerDrain's PowerStateChanged event, subscribed in Start and removed
 * in OnDestroy. Update moves the value toward its maximum at rechargeSpeed per second.
 */
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using Client.Player.Interactions;
using Gameplay.Power;
using Gameplay.Atmosphere;
using UnityEngine;
using UnityEngine.Serialization;
using Opsive.UltimateCharacterController.Traits;

namespace SYSALIN.Client.Ship.Interactions
{
    public class OxygenRecharger : MonoBehaviour
    {
        /// <summary>
        /// Name of the attribute looked up on the local player's AttributeManager.
        /// </summary>
        public readonly string oxygenID = "CharacterAttribute_Oxygen";

        [SerializeField] public ClickerInteractable clicker;
        [SerializeField] public TakeoverChair chair;
        [SerializeField] public SYSALIN.Ship.Modules.CellModule module;
        /// <summary>
        /// The power drain, also exposed through the PowerDrain property.
        /// </summary>
        [SerializeField] public PowerDrain fix;
        [SerializeField] public float rechargeSpeed;

        public bool _isPressed;
        public bool _isSeated;
        /// <summary>
        /// Starts false until the drain reports power on.
        /// </summary>
        public bool _isPowered;

        public Attribute _attribute;

        public PowerDrain PowerDrain
        {
            get => fix;
            set => fix = value;
        }

        public void Start()
        {
            // With no drain assigned, one is created on this object with the instance id as its
            // id, the module's cell and a use of 3, so module must be set in that case.
            if (PowerDrain == null)
            {
                PowerDrain = gameObject.AddComponent<PowerDrain>();
                PowerDrain.id = gameObject.GetInstanceID().ToString();
                PowerDrain.cell = module.cell;
                PowerDrain.powerUse = 3;
            }

            PowerDrain.PowerStateChanged += PowerStatusChange;
        }

        public void PowerStatusChange(bool isOn)
        {
            _isPowered = isOn;
        }

        public void OnDestroy()
        {
            if (PowerDrain != null)
            {
                PowerDrain.PowerStateChanged -= PowerStatusChange;
            }
        }

        public void ChairFreed() 
        {
            _isSeated = false;
        }

        public void ChairOccupied()
        {
            _isSeated = true;
        }

        public void Update()
        {
            if (_isPressed && _isSeated && _isPowered)
            {
                // The attribute is found on the first frame that recharges and then cached for
                // later frames.
                if (_attribute == null)
                {
                    AttributeManager manager = LocalPlayer.Instance.GetComponent<AttributeManager>();
                    _attribute = manager.GetAttribute(oxygenID);
                }
                // With rechargeSpeed 10 and a 0.02 s frame, the value rises by 0.2 and never
                // passes MaxValue.
                _attribute.Value = Mathf.MoveTowards(_attribute.Value, _attribute.MaxValue, rechargeSpeed * Time.deltaTime);
            }
        }

        public void OnClickStarted()
        {
            _isPressed = true;
        }

        public void OnClickEnded()
        {
            _isPressed = false;
        }
    }
}
