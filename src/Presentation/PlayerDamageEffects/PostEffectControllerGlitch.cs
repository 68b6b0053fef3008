namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// Sets every setting of a Kino glitch override to the first active glitch profile's intensity,
    /// and to 0 with none left.
    /// </summary>
    public class PostEffectControllerGlitch : PostEffectController<PostEffectProfileGlitch>
    {
        public class ActivePostEffectProfileGlitch : ActivePostEffectProfile<PostEffectProfileGlitch>
        {
            public ActivePostEffectProfileGlitch(PostEffectProfileGlitch profile) : base(profile) { }
        }

        public Kino.PostProcessing.Glitch _glitch;

        public PostEffectControllerGlitch(Kino.PostProcessing.Glitch glitch)
        {
            _glitch = glitch;
        }

        public override void ProfileUpdate()
        {
            if (_glitch == null) return;

            var activeProfile = FirstActiveProfile;
            float intensity = activeProfile != null ? activeProfile.ActiveIntensity : 0f;
            _glitch.block.value = intensity;
            _glitch.drift.value = intensity;
            _glitch.jitter.value = intensity;
            _glitch.jump.value = intensity;
            _glitch.shake.value = intensity;
        }
    }
}
