public partial class CharacterOxygen
{
    /// <summary>
    /// Oxygen left as a fraction of the attribute's range: 1 when full, 0 when empty.
    /// </summary>
    public float GetFractionLeft()
    {
        var attribute = AttributeManager.GetAttribute(AtmosphericAttributeName);
        var range = attribute.MaxValue - attribute.MinValue;
        if (range <= 0f)
        {
            return 0f;
        }
        return UnityEngine.Mathf.Clamp01((attribute.Value - attribute.MinValue) / range);
    }
}
