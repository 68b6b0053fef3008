using System;
using System.Collections.Generic;

namespace SYSALIN.Utils
{
    /// <summary>
    /// A rolling average over the last Size samples; Complete once that many samples came in.
    /// </summary>
    [Serializable]
    public class SmoothingQueueFloat
    {
        public enum State
        {
            Incomplete,
            Complete
        }

        /// <summary>
        /// The running average: Add puts a sample in (dropping the oldest beyond Size) and hands
        /// back the new average.
        /// </summary>
        [Serializable]
        public class Average
        {
            private readonly Queue<float> _samples = new Queue<float>();
            private readonly int _size;
            private float _sum;

            public Average(int size)
            {
                _size = size < 1 ? 1 : size;
            }

            public int Count => _samples.Count;

            public bool IsFull => _samples.Count >= _size;

            public float Current => _samples.Count == 0 ? 0f : _sum / _samples.Count;

            public float Add(float sample)
            {
                _samples.Enqueue(sample);
                _sum += sample;
                if (_samples.Count > _size)
                {
                    _sum -= _samples.Dequeue();
                }

                return Current;
            }
        }

        public readonly int Size;
        public readonly Average Avg;

        public SmoothingQueueFloat(int size)
        {
            Size = size;
            Avg = new Average(size);
        }

        public State state => Avg.IsFull ? State.Complete : State.Incomplete;
    }
}
