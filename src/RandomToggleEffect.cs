/*
 * Flips a boolean at random intervals between minTime and maxTime seconds and reports each new
 * state through onToggle.
 */
using System;
using SYSALIN.Client.Utils;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class RandomToggleEffect : MonoBehaviour
{
    [SerializeField] public BoolEvent onToggle;

    [SerializeField] public float minTime;
    [SerializeField] public float maxTime;

    public float _timeStamp;
    public bool _isToggledOn;

    public void Update()
    {
        // Toggles once the stamp has passed; the stamp starts at 0, so the first toggle comes on
        // the first frame after time 0.
        if (!(_timeStamp < Time.time))
            return;

        _timeStamp = Time.time + Random.Range(minTime, maxTime);
        _isToggledOn = !_isToggledOn;
        
        onToggle?.Invoke(this, _isToggledOn);
    }

    public override string ToString()
    {
        return $"{base.ToString()} | Next Change: {_timeStamp}";
    }
}
