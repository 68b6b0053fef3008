/*
 * Blend modes for a layer; Normal is zero and so the default.
 */
namespace VFX
{
    public enum EBlendingType
    {
        Normal, Muliply, Add, Subtract, Overlay, Screen, Lighten, Darken, Average, Difference, SoftLight, HardLight
    }
}
