using UnityEngine;
using ColorAdjustments = UnityEngine.Rendering.HighDefinition.ColorAdjustments;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// Drives the color filter of a ColorAdjustments override from the first color profile; with
    /// none left the filter goes back to what it was when the controller was made.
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

            _colorAdjustments.colorFilter.value = _activeProfiles.Count > 0
                ? Color.Lerp(_inactiveColor, _activeProfiles[0].Profile.Color, _activeProfiles[0].ActiveIntensity)
                : _inactiveColor;
        }
    }
}
