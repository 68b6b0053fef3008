namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Reference distances in meters the NPC behaviours test against, tunable at run time.
    /// </summary>
    public static class DynamicValues
    {
        /// <summary>
        /// Reference distance from a sphere's spawn, for objects in other spheres.
        /// </summary>
        public static float distanceToSpawn = 100f;

        /// <summary>
        /// Reference distance from a sphere's centre, for objects in the same sphere.
        /// </summary>
        public static float distanceToSphereCenter = 50f;
    }
}
