using System;
using Reese.Math;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// The overlap of two boxes: none, or the single box where they meet.
    /// </summary>
    public readonly struct SoloVolumes
    {
        private readonly Volume _volume;

        public SoloVolumes(Volume volume)
        {
            _volume = volume;
            Length = 1;
        }

        public static SoloVolumes None => default;

        public int Length { get; }

        public Volume this[int index]
        {
            get
            {
                if (index < 0 || index >= Length)
                {
                    throw new IndexOutOfRangeException();
                }
                return _volume;
            }
        }
    }
}
