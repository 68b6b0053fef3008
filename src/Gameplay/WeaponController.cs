using UnityEngine;
using UnityEngine.InputSystem;

namespace Gameplay
{
    /// <summary>
    /// The local player's weapon input: the actions that fire, reload, inspect, toggle the light
    /// and aim, and whether a throwable is being used.
    /// </summary>
    public class WeaponController : MonoBehaviour
    {
        public static WeaponController Instance { get; private set; }

        [SerializeField] public InputActionReference fireAction;
        [SerializeField] public InputActionReference reloadAction;
        [SerializeField] public InputActionReference inspectAction;
        [SerializeField] public InputActionReference lightAction;
        [SerializeField] public InputActionReference aimAction;

        public bool throwableInUse;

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

        public bool ThrowableInUse()
        {
            return throwableInUse;
        }
    }
}
