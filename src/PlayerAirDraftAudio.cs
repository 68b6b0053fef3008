/*
 * Drives the air-draft emitter each frame from the tracked air-drafting force.
 */
using SYSALIN.Client.Audio;
using UnityEngine;

public class PlayerAirDraftAudio : MonoBehaviour
{
    [SerializeField]
    public ParameterAudioEmitter airDraftAudio;

    public CharacterAtmosphericDataTracker characterAtmosphere;

    public void Start()
    {
        
    }

    public void Update()
    {
        // Volume returns to 0.7 only when it was exactly 0, so other volumes set elsewhere are
        // kept.
        if (characterAtmosphere.Current.AirDrafting.force <= 0)
        {
            airDraftAudio.volume = 0;
        }
        else if(characterAtmosphere.Current.AirDrafting.force > 0 && airDraftAudio.volume == 0)
        {
            airDraftAudio.SetVolume(0.7f);
        }

        // The parameter is force divided by 40; force 20 gives 0.5.
        airDraftAudio.SetParameter("windSpeed", characterAtmosphere.Current.AirDrafting.force / 40);
    }
}
