using UnityEngine;

/// <summary>
/// PivotYawElement's parts: the hull part it turns on and the slider that shows its range.
/// </summary>
public partial class PivotYawElement
{
    /// <summary>
    /// The hull part the element is mounted on.
    /// </summary>
    [SerializeField]
    public SYSALIN.Ship.Hull.ShipHull baseHull;

    /// <summary>
    /// Shows the range the element can turn through; only player weapons have one.
    /// </summary>
    [SerializeField]
    public Component rangeSlider;
}
