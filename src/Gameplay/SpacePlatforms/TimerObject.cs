/*
 * Counts elapsed time towards a duration, keeping SecondsPassed and BaseDuration in a stat
 * collection so other code can read them, and raises started and completed UnityEvents. StartTimer
 * resets the count, and Update advances it by frame time until progress reaches 1. Photon streams
 * SecondsPassed from the owner to other clients.
 */
using Gameplay.Utilities;
using JetBrains.Annotations;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;
using StatTagCollection = Gameplay.Utilities.StatTagCollection;
using Gameplay.Tags;

namespace Gameplay.SpacePlatforms
{
    using UnityEngine;
    using Photon.Pun;

    public partial class TimerObject : MonoBehaviour, IStatCollectionHolder, ITaggable, IPunObservable
    {
        #region Editor Properties
        [Tooltip("Duration if timerSpeed = 1")]
        public float baseDuration; // Duration if timerSpeed = 1
        public ModifiableFloat timerSpeed; // Modifier allowing the time to pass faster/slower.
        [Header("Events")]
        public UnityEvent started;
        public UnityEvent completed;
        #endregion
        
        public bool _isTimerRunning = false;

        public StatTagCollection StatCollection;
        
        public const float MAX_ALLOWED_SYNC_OFFSET = 0.5f; // Allowed sync error between clients in seconds.
        public float _startTime;
        [SerializeField] public CsTag[] csTags;
        #region Getters
        /// <summary>
        /// Missing stats fall back to 0 seconds and a 10 s duration, and a speed at or below zero
        /// counts as 1. Example: baseDuration 10 with speed 2 stores 20 as BaseDuration, which
        /// divided by 2 gives 10, so after 5 seconds progress is 0.5.
        /// </summary>
        public float NormalizedProgress => (StatCollection.TryGetStatValue<float>("SecondsPassed") ?? 0) / ((StatCollection.TryGetStatValue<float>("BaseDuration") ?? 10f) / (timerSpeed.Value <= 0 ? 1 : timerSpeed.Value));
        public Transform Transform => transform;
        public Transform HolderTransform => transform;
        public StatTagCollection Stats => StatCollection;
        public float SecondsPassed
        {
            get => StatCollection.TryGetStatValue<float>("SecondsPassed") ?? 0;
            set => StatCollection.TrySetStat("SecondsPassed", value);
        }
        
        public CsTag[] CsTags => csTags;
        #endregion
        
        public void Awake()
        {
            StatCollection = new StatTagCollection(this);
            // Stored scaled by the speed at this moment; StartTimer stores it again on each start.
            StatCollection.TrySetStat("BaseDuration", baseDuration * timerSpeed.Value);
            StatCollection.TrySetStat("started", started);
            StatCollection.TrySetStat("completed", completed);
        }
        
        /// <summary>
        /// Starts the timer locally.
        /// </summary>
        public void StartTimer()
        {
            StatCollection.TrySetStat("BaseDuration", baseDuration * timerSpeed.Value);
            SecondsPassed = 0;

            // A restart while running resets the count and raises started through the field rather
            // than through the stat.
            if (!_isTimerRunning)
            {
                _isTimerRunning = true;
                Stats.TryGetStatValue<UnityEvent>("started").Invoke();
            }
            else
            {
                started?.Invoke();
            }
        }

        public void Update()
        {
            // The frame that carries progress to 1 only adds time; completed fires on the next
            // frame's check, which also stops the timer.
            if (_isTimerRunning && NormalizedProgress < 1)
            {
                StatCollection.TrySetStat("SecondsPassed", SecondsPassed + Time.deltaTime);
            }
            else if (_isTimerRunning && NormalizedProgress >= 1)
            {
                _isTimerRunning = false;
                Stats.TryGetStatValue<UnityEvent>("completed").Invoke();
            }
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // The owner writes its count on each serialization. Readers overwrite their local
            // count with it, replacing the time they added since the last update.
            if (stream.IsWriting)
            {
                stream.SendNext(SecondsPassed);
            }
            else if (stream.IsReading)
            {
                SecondsPassed = (float)stream.ReceiveNext();
            }
        }
    }
}
