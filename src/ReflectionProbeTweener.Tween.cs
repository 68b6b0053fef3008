using System.Collections;
using Gameplay.Space_Bounds;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

public partial class ReflectionProbeTweener
{
    /// <summary>
    /// The zone the probe shows now.
    /// </summary>
    public SpaceZones Zone;

    public void Awake()
    {
        _probe = GetComponent<HDProbe>();
        _defaultWeight = _probe.weight;
    }

    /// <summary>
    /// Shows the zone's reflections: the probe fades in from nothing to its weight over
    /// fadeInDuration.
    /// </summary>
    public void Tween(SpaceZones zone)
    {
        Zone = zone;
        _disableSelfOnEnd = false;
        gameObject.SetActive(true);
        if (_coroutine != null)
        {
            StopCoroutine(_coroutine);
        }

        _coroutine = StartCoroutine(Fade(0f, _defaultWeight, fadeInDuration));
    }

    public IEnumerator Fade(float from, float to, float duration)
    {
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            _probe.weight = Mathf.Lerp(from, to, time / duration);
            yield return null;
        }

        _probe.weight = to;
        _coroutine = null;
        if (_disableSelfOnEnd)
        {
            gameObject.SetActive(false);
        }
    }
}
