/*
 * Holds one guid string and syncs it over Photon: Serialize(ref guid) writes the value when the
 * stream is writing and overwrites it when reading.
 */
using System;
using Photon.Pun;

namespace SYSALIN.Client.Quests
{
    [Serializable]
    public class EnvironmentThemeSetup : IPunObservable
    {
        public string guid;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            stream.Serialize(ref guid);
        }
    }
}
