using SYSALIN.Space;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Makes the marker data of objects the markers show.
    /// </summary>
    public class ObjectMarkerFactory
    {
        /// <summary>
        /// The threat marker of an object that has aggro on the player: its name, its transform
        /// and the player flying it, if any; null for no object.
        /// </summary>
        public MarkerData CreateMarkerDataFromAggroTrigger(OrbitObject source)
        {
            if (source == null)
                return null;
            return new MarkerData
            {
                ActorName = source.ObjectName.Value ?? source.name,
                Transform = source.transform,
                PlayerData = source as SYSALIN.Game.Player.Player ?? source.spaceCraft?.Owner,
            };
        }
    }
}
