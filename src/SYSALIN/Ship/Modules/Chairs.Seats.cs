using Photon.Realtime;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class Chairs
    {
        /// <summary>
        /// The lowest chair nobody sits in; -1 when every chair is taken.
        /// </summary>
        public int GetFreeChairIdx()
        {
            for (int i = 0; i < numberOfChairs; i++)
            {
                if (!chairs.ContainsKey(i))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// The chair the player sits in; -1 when the player has none.
        /// </summary>
        public int GetSitTransformIdx(Player player)
        {
            foreach (var chair in chairs)
            {
                if (chair.Value != null && player != null && chair.Value.ActorNumber == player.ActorNumber)
                {
                    return chair.Key;
                }
            }

            return -1;
        }

        /// <summary>
        /// Where the player sits: the seated point while the player has a chair, else null.
        /// </summary>
        public Transform GetSitTransform(Player player)
        {
            return GetSitTransformIdx(player) >= 0 ? seatedPoint : null;
        }
    }
}
