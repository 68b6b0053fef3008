public partial class CharacterTemperature
{
    /// <summary>
    /// The character's temperature as a level from 0 (the attribute's minimum) to 100 (its
    /// maximum).
    /// </summary>
    public float DURrate_CharacterTemperatureLevel
    {
        get
        {
            var attribute = AttributeManager.GetAttribute(AtmosphericAttributeName);
            var range = attribute.MaxValue - attribute.MinValue;
            if (range <= 0f)
            {
                return 0f;
            }
            return (attribute.Value - attribute.MinValue) / range * 100f;
        }
    }
}
