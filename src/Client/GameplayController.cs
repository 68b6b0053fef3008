using System;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// The gameplay settings of the running game that effects scale themselves by.
    /// </summary>
    [Serializable]
    public class GameplayController
    {
        /// <summary>
        /// The distance the camera keeps from the character by default.
        /// </summary>
        [SerializeField]
        public float DefaultCameraDistance = 10f;
    }
}
