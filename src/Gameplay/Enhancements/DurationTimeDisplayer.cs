using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Enhancements
{
    public partial class DurationTimeDisplayer: MonoBehaviour
    {
        /// <summary>
        /// Shows the time left for one chosen state on a text label.
        /// </summary>
        [SerializeField]
        Enhancement enhancement;
        [SerializeField]
        TextMeshPro timer;

        public float _timer;
        
        [SerializeField]
        public float updateInterval;
        [SerializeField]
        EnhancementState stateToShow;

        public void OnEnable()
        {
            if (enhancement == null)
                return;
        }

        public void OnDisable()
        {
            // Unregistering a newly created lambda does not match any earlier registration.
            enhancement.Unregister(this, state => StartCoroutine(DurationTimer()), nameof(enhancement.CurrentState));
        }


        public void Inactive()
        {
        }

        public void Update()
        {
        }
    }
}
