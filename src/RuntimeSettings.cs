/*
 * Holds process-wide settings: VivoxEnabled always returns true and BuildType always returns
 * Steam, while the fresh-profile and LAN fields start at 0, false and null.
 */
using SYSALIN.Client;
using SYSALIN.Client.UI;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class RuntimeSettings
{
    public static bool VivoxEnabled
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            return true;
        }
    }
    
    public static int FreshProfileLevel;
    public static int FreshProfileUnlocks;
    public static bool FreshProfile;
    
    public static bool LanPlay;
    public static string LanNickname;

    public static BuildType BuildType
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            return BuildType.Steam;
        }
    }
}
