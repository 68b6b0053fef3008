using UnityEngine;
using UnityEngine.Events;

using SYSALIN.Ship.Object;
using SYSALIN.Ship.Modules;
using Abilities = ResourceAssets.Attributes.Abilities;

using Gameplay.Carryables;

using Debug = UnityEngine.Debug;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Awake fetches the socket, so this component only works beside a CarryablesSocket on the same
    /// object.
    /// </summary>
    [RequireComponent(typeof(CarryablesSocket))]
    public class SocketPayloadConsumer : MonoBehaviour
    {
        [SerializeField] public float consumptionDuration;
        [SerializeField] public float consumptionCooldown;
        [SerializeField] public UnityEvent onPayloadInserted;
        [SerializeField] public UnityEvent onPayloadConsumed;
        [SerializeField] public UnityEvent onCooledDown;
        public CarryablesSocket socket;

        public void Awake()
        {
            if(TryGetComponent(out socket) == false)
                Debug.LogError("SocketPayloadConsumer: No CarryablesSocket found");
        }

        /// <summary>
        /// Each enable adds three more logging lambdas that OnDisable never removes, so after n
        /// enable cycles every event logs n times.
        /// </summary>
        public void OnEnable()
        {
            socket.OnAcquireCarryable += OnAcquireCarryable;

            onPayloadInserted.AddListener(() => MicroLogger.Log($"onPayloadInserted", this.gameObject));
            onPayloadConsumed.AddListener(() => MicroLogger.Log($"onPayloadConsumed", this.gameObject));
            onCooledDown.AddListener(() => MicroLogger.Log($"onCooledDown", this.gameObject));
        }

        public void OnDisable()
        {
            socket.OnAcquireCarryable -= OnAcquireCarryable;
        }

        /// <summary>
        /// Fires onPayloadInserted before any check, so listeners hear of an insert even when the
        /// carryable turns out to hold no PowerSourceContainer and nothing is consumed.
        /// </summary>
        public void OnAcquireCarryable(ICarrier _, CarryableObject carryable, ICarrier __)
        {
            // consuming powersources
            onPayloadInserted.Invoke();

            var powerSource = carryable.GetComponent<PowerSourceContainer>();

            if (powerSource == null)
            {
                Debug.LogWarning("SocketPayloadConsumer: Inserted carryable does not have a VisualStateEffectExecutor", this);
                return;
            }

            // Searches from the power source upward, so the stat collection may sit on the
            // carryable itself or on any ancestor.
            var moduleStatCollection = powerSource.GetComponentInParent<AttributeStatCollection>();

            if (moduleStatCollection == null)
            {
                Debug.LogWarning("SocketPayloadConsumer: Inserted carryable's parent does not have a AttributeStatCollection", this);
                return;
            }

            // stat override

            moduleStatCollection.Modifier(powerSource).EnableAbility(ResourceAssets.Attributes.Abilities.PowerSourcePowered);
            // ConsumePayload runs as the completion callback once consumptionDuration has passed.
            powerSource.ConsumePowerSource(consumptionDuration, ConsumePayload);
        }

        /// <summary>
        /// Order is consumed event, then a cooldown of consumptionCooldown seconds, then
        /// ReleasePayload.
        /// </summary>
        public void ConsumePayload()
        {
            onPayloadConsumed.Invoke();
            StartCoroutine(TimeUtility.CallAfterSeconds(consumptionCooldown, ReleasePayload));
        }

        public void NotifyCooledDown()
        {
            onCooledDown.Invoke();
        }

        /// <summary>
        /// Assumes the socket still holds the same carryable; if it was emptied during the
        /// cooldown, socket.Carryable throws.
        /// </summary>
        public void ReleasePayload()
        {
            socket.Payload.GetComponent<PowerSourceContainer>().DisposePowerSource();
            socket.ClearPayload();
            onCooledDown.Invoke();
        }
    }

}
