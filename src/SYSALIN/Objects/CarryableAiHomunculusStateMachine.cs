namespace SYSALIN.Objects
{
    /// <summary>
    /// Holds the state of the ship's AI core item.
    /// </summary>
    public class CarryableAiHomunculusStateMachine
    {
        public CarryableAiHomunculusState state;
    }
}
