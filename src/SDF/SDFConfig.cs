/*
 * Grid sizes: DIM is 256, DIM2 is 256 squared, and SLICE_COUNT is 256.
 */
namespace SDF
{
    public static class SDFConfig
    {
        public const int DIM = 256;
        public const int DIM2 = 65536;
        public const int SLICE_COUNT = 256;
    }
}
