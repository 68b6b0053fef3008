/*
 * Each colour channel gets one bit, so Red | Blue combines to 5.
 */
namespace VFX {
    public enum EChannelRGBA { Red = 1 << 0, Green = 1 << 1, Blue = 1 << 2, Alpha = 1 << 3 }
}
