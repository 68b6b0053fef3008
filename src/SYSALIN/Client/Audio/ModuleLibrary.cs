using System;
using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Client.Audio
{
    /// <summary>
    /// The sounds of the ship modules' HUDs: the Gatling ammo and reload cues, the battery cell
    /// cues, and further sounds looked up by key (such as "weap.reload.gat.normal.start").
    /// </summary>
    public class ModuleLibrary : MonoBehaviour
    {
        /// <summary>
        /// A sound found by key through <see cref="GetSound"/>.
        /// </summary>
        [Serializable]
        public class KeyedSound
        {
            public string key;
            public EventReference sound;
        }

        [Header("Gatling")]
        [SerializeField] public EventReference _aud_Gat_Refill;
        [SerializeField] public EventReference _aud_Gat_Reloadbegin;
        [SerializeField] public EventReference _aud_Gat_Reloadperfect;
        [SerializeField] public EventReference _aud_Gat_Reloadslow;
        [SerializeField] public EventReference _aud_Gat_Shoot_NoAmmo;
        [SerializeField] public EventReference _aud_Gat_BulletInsert;
        [SerializeField] public EventReference _aud_Gat_BulletRemove;
        [SerializeField] public EventReference _aud_Gat_Ammolow_warn;
        [SerializeField] public EventReference _aud_Gat_Ammoout_warn;

        [Header("Battery cells")]
        [SerializeField] public EventReference _aud_BC_Insert;
        [SerializeField] public EventReference _aud_BC_Remove;
        [SerializeField] public EventReference _aud_BC_SegmentEmpty;
        [SerializeField] public EventReference _aud_BC_Charged;

        [Header("By key")]
        [SerializeField] public List<KeyedSound> sounds = new List<KeyedSound>();

        public static ModuleLibrary Instance => MonoSingleton<ModuleLibrary>.Instance;

        /// <summary>
        /// A new, unstarted instance of the sound under the key; an invalid instance (which does
        /// nothing when started or stopped) when the library has no such key.
        /// </summary>
        public EventInstance GetSound(string key)
        {
            var entry = sounds.Find(item => item.key == key);
            if (entry == null || entry.sound.IsNull)
            {
                return default;
            }
            return RuntimeManager.CreateInstance(entry.sound);
        }
    }
}
