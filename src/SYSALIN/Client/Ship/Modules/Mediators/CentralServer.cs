using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    /// <summary>
    /// The ship's central server: the scene object that links consoles with the light sources they
    /// power. Module lights are linked only while one exists.
    /// </summary>
    public class CentralServer : MonoBehaviour
    {
        public static CentralServer Instance { get; private set; }

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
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
