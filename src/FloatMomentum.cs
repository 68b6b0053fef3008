/*
 * Collects timestamped float samples in insertion order and reports either their plain mean or a
 * time-weighted momentum ratio. The list keeps growing until Clear is called.
 */
using System.Collections.Generic;

[System.Serializable]
public class FloatMomentum
{
    public struct Datum
    {
        public float time;
        public float val;

        public Datum(float time, float val)
        {
            this.time = time;
            this.val = val;
        }
    }

    public List<Datum> _history = new(64);
    public float _historyDuration = 0.5f; 

    public void AddDatum(float time, float val)
    {
        _history.Add(new Datum(time, val));
    }

    /// <summary>
    /// Plain mean of all stored values, for example 2 and 3 give 2.5. An empty history returns 0.
    /// </summary>
    public float GetAverageValue()
    {
        if (_history.Count == 0)
            return 0;

        float sum = 0f;
        float len = _history.Count;
        for (int i = 0; i < _history.Count; i++)
        {
            sum += _history[i].val;
        }

        return sum / len;
    }

    /// <summary>
    /// Keeps a running total cur, adds cur times each sample's time, then divides by the final
    /// total times the last sample's time. Samples (time 1, value 2) and (time 2, value 3) give 2 +
    /// 5·2 = 12 over 5·2 = 10, which is 1.2. An empty history returns 0.
    /// </summary>
    public float GetMomentum()
    {
        if (_history.Count == 0)
            return 0;

        float cur = 0;
        float sum = 0;
        foreach (var datum in _history)
        {
            cur += datum.val;
            sum += cur * datum.time;
        }
        float denominator = cur * _history[^1].time;
        return sum / denominator;
    }

    public void Clear()
    {
        _history.Clear();
    }
}
