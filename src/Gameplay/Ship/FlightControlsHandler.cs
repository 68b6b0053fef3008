using System.Collections.Generic;

namespace Gameplay.Ship
{
    /// <summary>
    /// The ship's named flight inputs (Horizontal, Vertical, Elevation, Pitch, Roll, Yaw), kept
    /// as the controls set them and read by the engine.
    /// </summary>
    public static class FlightControlsHandler
    {
        private static readonly Dictionary<string, float> Inputs = new Dictionary<string, float>();

        /// <summary>
        /// The input's current value; an input not yet known is made at zero.
        /// </summary>
        public static float GetOrCreateInput(string inputName)
        {
            if (!Inputs.TryGetValue(inputName, out float value))
            {
                Inputs[inputName] = 0f;
                return 0f;
            }

            return value;
        }

        /// <summary>
        /// Adds the amount to the input, making it first if needed; adding zero registers it.
        /// </summary>
        public static void AddInput(string inputName, float amount)
        {
            Inputs[inputName] = GetOrCreateInput(inputName) + amount;
        }

        public static void SetInput(string inputName, float value)
        {
            Inputs[inputName] = value;
        }

        public static void ClearInputs()
        {
            Inputs.Clear();
        }
    }
}
