using UnityEngine;

namespace SYSALIN.AudioHandler
{
    /// <summary>
    /// The wind sound around the ship; other parts set its FMOD parameters by name.
    /// </summary>
    public class WindManager : MonoBehaviour
    {
        public static WindManager instance;

        [SerializeField] public FMODUnity.StudioEventEmitter windEmitter;

        public void Awake()
        {
            instance = this;
        }

        public void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Sets the wind event's parameter of that name.
        /// </summary>
        public void UpdateFMODParams(string parameterName, float value)
        {
            if (windEmitter != null)
            {
                windEmitter.SetParameter(parameterName, value);
            }
        }
    }
}
