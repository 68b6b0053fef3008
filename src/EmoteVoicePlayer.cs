/*
 * Plays an emote voice event through the shared AudioPlayer, attached to a chosen transform, and
 * sets the event's variation parameter by name.
 */
using FMODUnity;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Network;
using UnityEngine;

    public partial class EmoteVoicePlayer : MonoBehaviour
    {
        [SerializeField] public Transform attachesToTransform;

        public const string EMOTE_VARIATION_PARAMETER_NAME = "EmoteVariation";

        public FMOD.Studio.EventInstance emoteEvent;

        public void Start()
        {
        }

        public void Play(EventReference emoteEventReference, float variation)
        {
            // Each call replaces the stored instance, so emoteEvent always refers to the latest
            // emote.
            emoteEvent = AudioPlayer.instance.Play(emoteEventReference, attachesToTransform);
            emoteEvent.setParameterByName(EMOTE_VARIATION_PARAMETER_NAME, variation);
        }
        public void Update()
        {
        }
     
    }
