using DG.Tweening;
using UnityEngine;

/// <summary>
/// Pulses its object's scale around its centre while enabled, to flag it.
/// </summary>
public class DOTweenCenterFlag : MonoBehaviour
{
    [SerializeField] public float pulseScale = 1.2f;
    [SerializeField] public float pulseDuration = 0.5f;

    private Vector3 _baseScale;
    private Tween _tween;

    public void OnEnable()
    {
        _baseScale = transform.localScale;
        _tween = transform.DOScale(_baseScale * pulseScale, pulseDuration).SetLoops(-1, LoopType.Yoyo);
    }

    public void OnDisable()
    {
        _tween?.Kill();
        _tween = null;
        transform.localScale = _baseScale;
    }
}
