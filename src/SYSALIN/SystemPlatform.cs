using System;
using System.Collections;
using UnityEngine;
using PlatformAbstractionLayer;
using SystemInfo = UnityEngine.Device.SystemInfo;

namespace SYSALIN
{
    /// <summary>
    /// OS Service
    /// </summary>
    public class SystemPlatform : ServiceBase<SystemPlatform>
    {
        public override IEnumerator Initialize()
        {
            yield break;
        }
        
        public override void Tick(float dt) { }
        
        public override void Shutdown() { }
        
        public Platform DetectedSystemOS()
        {
            // iOS is checked first, before the OS-family mapping below.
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
                // Any OS family not listed here throws rather than returning a platform.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
