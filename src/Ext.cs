/// <summary>
/// Sizes of the audio buffers that stream voice into FMOD: powers of two, as FMOD prefers.
/// </summary>
public static class Ext
{
    /// <summary>
    /// The smallest power of two holding targetSamples, at most one second of samples.
    /// </summary>
    public static uint GetBestSampleBufferSize(int sampleRate, uint targetSamples)
    {
        uint size = NextPowerOfTwo(targetSamples > int.MaxValue ? int.MaxValue : (int)targetSamples);
        return sampleRate > 0 && size > (uint)sampleRate ? (uint)sampleRate : size;
    }

    /// <summary>
    /// The smallest power of two holding 10 ms of samples, at most limit samples.
    /// </summary>
    public static uint GetBestDecodeBufferSize(int sampleRate, int limit)
    {
        uint size = NextPowerOfTwo(sampleRate / 100);
        return limit > 0 && size > (uint)limit ? (uint)limit : size;
    }

    private static uint NextPowerOfTwo(int value)
    {
        uint size = 1;
        while (size < value)
        {
            size <<= 1;
        }

        return size;
    }
}
