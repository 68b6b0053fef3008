using UnityEngine;

/// <summary>
/// LocalRotateOverTime driven from outside: the axis it spins on and multipliers of the speed it
/// started with, as a barrel spinning up sets them.
/// </summary>
public partial class LocalRotateOverTime
{
    private float? _baseSpeed;
    private float _offsetMultiplier = 1f;
    private float _offsetMultiplier2 = 1f;

    /// <summary>
    /// Spins at the starting speed times this.
    /// </summary>
    public float OffsetRotationSpeedMultiplier
    {
        get => _offsetMultiplier;
        set
        {
            _offsetMultiplier = value;
            ApplyOffset(value);
        }
    }

    /// <summary>
    /// A second multiplier set after the first, with jitter added; the last one set is applied.
    /// </summary>
    public float OffsetRotationSpeedMultiplier_2
    {
        get => _offsetMultiplier2;
        set
        {
            _offsetMultiplier2 = value;
            ApplyOffset(value);
        }
    }

    private void ApplyOffset(float multiplier)
    {
        _baseSpeed ??= speed;
        speed = _baseSpeed.Value * multiplier;
    }

    public void SetRotationAxis(Vector3 axis)
    {
        direction = axis;
    }
}
