namespace Gameplay.Enviroment
{
    /// <summary>
    /// Indexes of the environment's coolant sources in a module's coolant effects.
    /// </summary>
    public static class Environment
    {
        public const int InternalCoolantIndex = 0;

        public const int ExternalCoolantIndex = 1;
    }
}
