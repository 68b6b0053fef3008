/*
 * Achievements link for a chain of responsibility whose members return fixed answers and never
 * consult the chain: both lists are null, every query and Claim return false, and setting, saving
 * and resetting do nothing.
 */
using SYSALIN.Profile;
using System.Collections.Generic;
using Steamworks;
using System.Runtime.CompilerServices;

/// <summary>
/// Provides functionality to sync player achievements with Steam.
/// </summary>
public class SteamPlayerAchievementsSync : ChainOfResponsibility<IPlayerAchievements>, IPlayerAchievements {
    public  List<GUIDUnion>            CompletedAchievements { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
    public  List<GUIDUnion>            ClaimedAchievements   { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetAchievementComplete(GUIDUnion achievement) { }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsCompleted(GUIDUnion achievement) => false;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Claim(GUIDUnion achievement) => false;
    
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsClaimed(GUIDUnion achievement) => false;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save() { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reset() { }
}
