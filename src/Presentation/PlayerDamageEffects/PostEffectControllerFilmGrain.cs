using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// Drives a FilmGrain override's intensity from the first active grain profile; with none left
    /// it goes back to what it was when the controller was made.
    /// </summary>
    public class PostEffectControllerFilmGrain : PostEffectController<PostEffectProfileFilmGrain>
    {
        public class ActivePostEffectProfileFilmGrain : ActivePostEffectProfile<PostEffectProfileFilmGrain>
        {
            public ActivePostEffectProfileFilmGrain(PostEffectProfileFilmGrain profile) : base(profile) { }
        }

        public FilmGrain _filmGrain;
        public float _inactiveIntensity;

        public PostEffectControllerFilmGrain(FilmGrain filmGrain)
        {
            _filmGrain = filmGrain;
            _inactiveIntensity = filmGrain != null ? filmGrain.intensity.value : 0f;
        }

        public override void ProfileUpdate()
        {
            if (_filmGrain == null) return;

            var activeProfile = FirstActiveProfile;
            _filmGrain.intensity.value = activeProfile != null
                ? Mathf.Lerp(_inactiveIntensity, 1f, activeProfile.ActiveIntensity)
                : _inactiveIntensity;
        }
    }
}
