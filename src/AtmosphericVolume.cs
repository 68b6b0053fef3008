using Gameplay.Atmosphere;

/// <summary>
/// The atmosphere of the volume (room) a character stands in, read attribute by attribute as the
/// character's atmospheric attributes follow it.
/// </summary>
public class AtmosphericVolume
{
    /// <summary>
    /// One attribute of the volume: its name, its value and how fast a character takes it in.
    /// </summary>
    public class AtmosphericAttribute
    {
        public string AtmosphericAttributeName;
        public float Value;
        public float FillRate = 1f;

        /// <summary>
        /// How much of the attribute a character loses per update in the volume; negative where
        /// the volume gives it (breathable air).
        /// </summary>
        public float DamageRate;

        /// <summary>
        /// How much health a character in the volume heals per update.
        /// </summary>
        public float HealingRate;

        /// <summary>
        /// The range of the character's level that is safe in the volume, and the most it can hold.
        /// </summary>
        public float SafeLowerLimit;
        public float SafeUpperLimit = 100f;
        public float MaxValue = 100f;
    }

    private readonly AtmosphereValues values;

    public AtmosphericVolume(AtmosphereValues values)
    {
        this.values = values;
    }

    /// <summary>
    /// The volume's value of the attribute of that name (Temperature, Oxygen, Pressure,
    /// Irradiation); 0 for any other name. Oxygen also carries the rates and the safe limit that
    /// a character's oxygen follows in the volume.
    /// </summary>
    public AtmosphericAttribute GetAtmosphericAttribute(string name)
    {
        float value;
        switch (name)
        {
            case "Temperature":
                value = values.Temperature;
                break;
            case "Oxygen":
                value = values.Oxygen;
                break;
            case "Pressure":
                value = values.Pressure;
                break;
            case "Irradiation":
                value = values.Irradiation;
                break;
            default:
                value = 0f;
                break;
        }
        var attribute = new AtmosphericAttribute { AtmosphericAttributeName = name, Value = value };
        if (name == "Oxygen")
        {
            // Air with any oxygen in it is breathable: it refills a character's oxygen a unit an
            // update up to the full, and heals a hurt character with the topmost unit; airless air
            // drains a unit an update.
            attribute.DamageRate = value > 0f ? -1f : 1f;
            attribute.HealingRate = 1f;
            attribute.SafeLowerLimit = attribute.MaxValue - 1f;
        }
        return attribute;
    }
}
