namespace SYSALIN.Space
{
    public static partial class Simulation
    {
        /// <summary>
        /// The simulation's one active object of the given kind in the loaded scenes, or null when
        /// there is none.
        /// </summary>
        public static T Get<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }
    }
}
