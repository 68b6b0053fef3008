/*
 * Asks the atmosphere broadcaster to update points at this transform periodically on fixed steps.
 */
using UnityEngine;

namespace SYSALIN.Client
{

    public class RemotePlayerAtmospherePointUpdater : MonoBehaviour
    {
        public CustomCharacterLocomotion CharacterLocomotion;
        public int atmosphereUpdateCounter;
        public int ATMOSPHERE_UPDATE_INTERVAL;

        public void FixedUpdate()
        {
            // Fires once every interval plus one steps: with 4, the fifth step fires; with 0,
            // every step.
            if (atmosphereUpdateCounter >= ATMOSPHERE_UPDATE_INTERVAL)
            {
                AtmospherePointsBroadcaster.ManuallyInvokePointUpdate(this.transform);
                atmosphereUpdateCounter = 0;
            }
            else
            {
                atmosphereUpdateCounter++;
            }
        }
    }

}
