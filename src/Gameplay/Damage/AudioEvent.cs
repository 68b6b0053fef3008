/*
 * Picks a sound by spacecraft size; the legacy string path is marked to migrate into
 * AudioEventReference, which holds the same event.
 */
using FMODUnity;
using System;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.Damage
{   
    [Serializable]
    public class AudioEvent
    {
        public SpaceCraftSize Size;
        
        [EventRef(MigrateTo = "AudioEventReference")]
        public string Name;
        
        public EventReference AudioEventReference;
    }
}
