/*
 * Holds the modifiable observation range.
 */
using System.Runtime.CompilerServices;
using Gameplay.Utilities;
using Photon.Pun;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class DataObservation : BaseData
    {
        public ModifiableFloat Range;
    }
}
