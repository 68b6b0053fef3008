using UI.Vector;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// StateVE as one pip of a radial gauge (RadialPipVE): the arc it draws, its size and turn, its
/// share of the gauge, its opacity and the value it shows.
/// </summary>
public partial class StateVE
{
    public CircleVE _arc;
    public float _rotationAngle;
    public float _width;
    public float _height;
    public float _opacity = 1f;

    /// <summary>Share of the gauge left after this pip (0 to 1).</summary>
    public float percentage;

    /// <summary>Opacity the pip takes while it is the active (lit) one.</summary>
    public float activeOpacity = 1f;

    /// <summary>Whether the gauge is blinking this pip while it recharges.</summary>
    public bool rechargeBlinking;

    /// <summary>The gauge's full value, as the pip last got it.</summary>
    public int base_value;

    /// <summary>The gauge's value, as the pip last got it.</summary>
    public int Value;

    /// <summary>
    /// The arc drawn by this pip: a circle element is its own arc; any other element gets a
    /// child arc made on first use.
    /// </summary>
    public CircleVE arc
    {
        get
        {
            if (this is CircleVE circle)
                return circle;
            if (_arc == null)
            {
                _arc = new CircleVE { name = "arc" };
                Add(_arc);
            }
            return _arc;
        }
    }

    /// <summary>Turn of the element in degrees.</summary>
    public float rotationAngle
    {
        get => _rotationAngle;
        set
        {
            _rotationAngle = value;
            transform.rotation = Quaternion.Euler(0f, 0f, value);
        }
    }

    /// <summary>Width of the element.</summary>
    public float Width
    {
        get => _width;
        set
        {
            _width = value;
            style.width = value;
        }
    }

    /// <summary>Height of the element.</summary>
    public float Height
    {
        get => _height;
        set
        {
            _height = value;
            style.height = value;
        }
    }

    /// <summary>Where the arc starts, in degrees.</summary>
    public float StartAngle
    {
        get => arc.StartAngle;
        set => arc.StartAngle = value;
    }

    /// <summary>How far the arc goes round, in degrees.</summary>
    public float Angle
    {
        get => arc.Angle;
        set => arc.Angle = value;
    }

    /// <summary>Opacity of the element.</summary>
    public float Opacity
    {
        get => _opacity;
        set
        {
            _opacity = value;
            style.opacity = value;
        }
    }

    /// <summary>
    /// Puts the element on (the active class) or off (the normal class).
    /// </summary>
    public void SetState(bool on)
    {
        State = on;
    }
}
