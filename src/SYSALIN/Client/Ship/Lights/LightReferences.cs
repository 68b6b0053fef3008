using System.Collections.Generic;
using SYSALIN.Client.Ship.Hull;
using UnityEngine;

namespace SYSALIN.Client.Ship.Lights
{
    /// <summary>
    /// The ship's light controllers: the ambient colour controller takes over the lights whose
    /// power is off.
    /// </summary>
    public class LightReferences : MonoBehaviour
    {
        /// <summary>
        /// Drives the lights it holds with the ship's ambient colour.
        /// </summary>
        public class AmbientColorController
        {
            public readonly List<ILightSourceReceiver> Lights = new List<ILightSourceReceiver>();

            public void AddLightToList(ILightSourceReceiver light)
            {
                if (light != null && !Lights.Contains(light))
                {
                    Lights.Add(light);
                }
            }

            public void RemoveLightFromList(ILightSourceReceiver light)
            {
                Lights.Remove(light);
            }
        }

        private static LightReferences _instance;

        public readonly AmbientColorController ColorControllerAmbient = new AmbientColorController();

        /// <summary>
        /// The scene's light references, made on a new object when the scene has none.
        /// </summary>
        public static LightReferences GetLightReferences()
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LightReferences>();
            }

            if (_instance == null)
            {
                _instance = new GameObject(nameof(LightReferences)).AddComponent<LightReferences>();
            }

            return _instance;
        }
    }
}
