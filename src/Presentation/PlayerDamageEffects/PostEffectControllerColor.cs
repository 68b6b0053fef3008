using UnityEngine;
using ColorAdjustments = UnityEngine.Rendering.HighDefinition.ColorAdjustments;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// Drives the color filter of a ColorAdjustments override from the first active color profile;
    /// with none left the filter goes back to what it was when the controller was made.
    /// </summary>
    public class PostEffectControllerColor : PostEffectController<PostEffectProfileColor>
    {
        public class ActivePostEffectProfileColor : ActivePostEffectProfile<PostEffectProfileColor>
        {
            public ActivePostEffectProfileColor(PostEffectProfileColor profile) : base(profile) { }
        }

        public ColorAdjustments _colorAdjustments;
        public Color _inactiveColor;

        public PostEffectControllerColor(ColorAdjustments colorAdjustments)
        {
            _colorAdjustments = colorAdjustments;
            _inactiveColor = colorAdjustments != null ? colorAdjustments.colorFilter.value : Color.white;
        }

        public override void ProfileUpdate()
        {
            if (_colorAdjustments == null) return;

            var activeProfile = FirstActiveProfile;
            _colorAdjustments.colorFilter.value = activeProfile != null
                ? Color.Lerp(_inactiveColor, activeProfile.Profile.Color, activeProfile.ActiveIntensity)
                : _inactiveColor;
        }
    }
}
