using System;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Client
{
    /// <summary>
    /// The client's view of its own ship: the objects it shows for the local player, such as the
    /// marker on the enemy being targeted.
    /// </summary>
    public class CB_PlayerShip : MonoBehaviour
    {
        public static CB_PlayerShip Instance { get; private set; }

        [SerializeField] public ShipObjects LocalShipObjects = new ShipObjects();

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

        /// <summary>
        /// The objects shown for the local ship.
        /// </summary>
        [Serializable]
        public class ShipObjects
        {
            public TargetObjects EnemyTarget = new TargetObjects();
        }

        /// <summary>
        /// The marker of a targeted object and its hit flash.
        /// </summary>
        [Serializable]
        public class TargetObjects
        {
            public HitFX HitFX;
        }
    }
}
