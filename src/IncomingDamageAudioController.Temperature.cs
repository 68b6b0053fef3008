using FMODUnity;
using UnityEngine;

public partial class IncomingDamageAudioController
{
    /// <summary>
    /// The temperature damage sound; its TemperatureIntensity parameter follows the freezing or
    /// heating progress.
    /// </summary>
    [SerializeField] public StudioEventEmitter TemperatureDamageAudio;
}
