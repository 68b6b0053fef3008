/*
 * Serializable audio settings: a sector twist reference plus transmitter and receiver GameObject
 * arrays, each array paired with its own use flag.
 */
using System;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Client.Audio
{
    [Serializable]
    public partial class CalamityAudioConfig
    {
        [SectorTwistRef] public MonoBehaviourRef SectorTwist;
        public bool useTransmitterGroups;
        public GameObject[] TransmitterGroups;
        public bool useReceiverGroups;
        public GameObject[] ReceiverGroups;
    }
}
