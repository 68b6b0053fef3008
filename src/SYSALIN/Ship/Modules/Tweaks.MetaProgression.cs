using UnityEngine;

/// <summary>
/// The tuning values of the meta progression terminal: the colour of the cover drawn behind an
/// interaction panel, and how that cover is lined up with the terminal's UI.
/// </summary>
public partial class Tweaks
{
    public static ColorTweak MetaProgression_InteractionCoverColor = new ColorTweak(Color.white);

    /// <summary>
    /// X and Y: the pivot subtracted from the panel's place on the screen (0..2 across it);
    /// Z: the angle of the terminal's curve in degrees; Rz: the screen size added per unit of Y.
    /// </summary>
    public static InteractionUITuning MetaProgression_InteractionUITuning = new InteractionUITuning
    {
        X = 1f,
        Y = 1f,
        Z = 30f,
        Rz = 0f
    };

    /// <summary>
    /// A tuned colour.
    /// </summary>
    public class ColorTweak
    {
        public Color? color;

        public ColorTweak(Color color)
        {
            this.color = color;
        }

        /// <summary>
        /// The tuned colour, or white when none is set.
        /// </summary>
        public Color GetColorSafe()
        {
            return color ?? Color.white;
        }
    }

    /// <summary>
    /// The values that line the interaction cover up with the terminal's UI.
    /// </summary>
    public class InteractionUITuning
    {
        public float X;
        public float Y;
        public float Z;
        public float Rz;
    }
}
