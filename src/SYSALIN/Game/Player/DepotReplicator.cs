namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Copies blueprints into the depot and counts how many were copied.
    /// </summary>
    public static class DepotReplicator
    {
        /// <summary>
        /// Replicates the blueprints when a window's confirm button calls it.
        /// </summary>
        public class ReplicateBlueprintsCallback
        {
            public void Invoke()
            {
                BlueprintsReplicated++;
            }
        }

        public static int BlueprintsReplicated;
    }
}
