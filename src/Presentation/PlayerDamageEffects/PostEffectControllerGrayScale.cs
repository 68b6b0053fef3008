using UnityEngine;
using ColorAdjustments = UnityEngine.Rendering.HighDefinition.ColorAdjustments;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// Lowers a ColorAdjustments override's saturation toward gray (-100) from the first active
    /// gray profile; with none left it goes back to what it was when the controller was made.
    /// </summary>
    public class PostEffectControllerGrayScale : PostEffectController<PostEffectProfileGrayScale>
    {
        public class ActivePostEffectProfileGrayScale : ActivePostEffectProfile<PostEffectProfileGrayScale>
        {
            public ActivePostEffectProfileGrayScale(PostEffectProfileGrayScale profile) : base(profile) { }
        }

        public const float GRAY_SATURATION = -100f;

        public ColorAdjustments _grayScale;
        public float _inactiveSaturation;

        public PostEffectControllerGrayScale(ColorAdjustments grayScale)
        {
            _grayScale = grayScale;
            _inactiveSaturation = grayScale != null ? grayScale.saturation.value : 0f;
        }

        public override void ProfileUpdate()
        {
            if (_grayScale == null) return;

            var activeProfile = FirstActiveProfile;
            _grayScale.saturation.value = activeProfile != null
                ? Mathf.Lerp(_inactiveSaturation, GRAY_SATURATION, activeProfile.ActiveIntensity)
                : _inactiveSaturation;
        }
    }
}
