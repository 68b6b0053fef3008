using UnityEngine;

namespace Code.Client.Player.Interactions
{
    /// <summary>
    /// Holds where context UI goes in the scene: the ship info parent takes the sector icons.
    /// </summary>
    public class ContextManager : MonoBehaviour
    {
        public static ContextManager Instance { get; private set; }

        [SerializeField]
        public GameObject _shipInfoParent;

        public void Awake()
        {
            Instance = this;
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
