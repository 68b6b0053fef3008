using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Utils
{
    /// <summary>
    /// Smooths an input over its last few values: the readout is the mean of the values recorded
    /// within the queue's size.
    /// </summary>
    public class SmoothingQueueVector3
    {
        private readonly int _size;
        private readonly Queue<Vector3> _values = new Queue<Vector3>();
        private Vector3 _sum;

        public Vector3 smoothedReadout { get; private set; }

        public SmoothingQueueVector3(int size)
        {
            _size = Mathf.Max(1, size);
        }

        public void RecordNewValue(Vector3 value)
        {
            _values.Enqueue(value);
            _sum += value;
            if (_values.Count > _size)
                _sum -= _values.Dequeue();
            smoothedReadout = _sum / _values.Count;
        }
    }
}
