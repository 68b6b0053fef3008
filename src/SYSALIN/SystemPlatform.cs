/*
 * OS service that installs itself as the PlatformMC platform layer when initialized and uninstalls
 * by installing null on shutdown, reports the running operating system, and answers every block
 * query with false.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;
using PlatformAbstractionLayer;
using SystemInfo = UnityEngine.Device.SystemInfo;

namespace SYSALIN
{
    /// <summary>
    /// OS Service
    /// </summary>
    public class SystemPlatform : ServiceBase<SystemPlatform>, PlatformMC.IPlatformLayer
    {
        public override IEnumerator Initialize()
        {
            PlatformMC.Install(this);
            // Installation finishes synchronously, so the coroutine ends at once.
            yield break;
        }

        /// <summary>
        /// The operating system keeps no block list of its own: it blocks no one. The profile's
        /// block list is asked before the platform.
        /// </summary>
        public Task<bool> IsUserBlocked(string playFabId, string vendor, string platformId)
        {
            return Task.FromResult(false);
        }
        
        public override void Tick(float dt) { }
        
        public override void Shutdown()
        {
            PlatformMC.Install(null);
        }
        
        public Platform DetectedSystemOS()
        {
            // iPhone is checked first because the family switch below has no iOS case;
            // operating-system families outside the four listed throw ArgumentOutOfRangeException.
            if (Application.platform == RuntimePlatform.IPhonePlayer) return Platform.Ios;
            switch (SystemInfo.operatingSystemFamily)
            {
                case OperatingSystemFamily.Linux:
                    return Platform.Linux;
                case OperatingSystemFamily.MacOSX:
                    return Platform.MacOsX;
                case OperatingSystemFamily.Other:
                    return Platform.Unknown;
                case OperatingSystemFamily.Windows:
                    return Platform.Windows;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
