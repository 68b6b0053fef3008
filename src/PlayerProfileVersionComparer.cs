using SYSALIN;
using UnityEngine;
using PlayFab.ClientModels;
using System;

public class PlayerProfileVersionComparer
{

    public const int PERK_TOKEN_REIMBURSEMENT_PER_NODE = 15;
    public const string PERK_TOKENS_DEPRECATION_VERSION = "1.0.0"; //expected stock version
       
    public const string LAST_EA_VERSION = "1.0.0";

    /// <summary>
    /// Awards go only to profiles at or below the last early-access version, and only when
    /// early-access cards are configured. For example, 0.9.5 compares as -1 and qualifies, while
    /// 1.0.1 does not.
    /// </summary>
    public static bool ShouldGiveEAAwards(Version versionOfCheckedProfile)
    {
        if (versionOfCheckedProfile == null)
            return false;

        Version lastEA = new Version(LAST_EA_VERSION);
        var comparisonResult = versionOfCheckedProfile.CompareTo(lastEA);

        //giving awards to users beyond EA may be confusing or appear as a bug.
        //Also, the state of EA cannot be known by the backend - this is a safeguard to ensure we don't award EA heads to post EA players.
        return comparisonResult <= 0 && CGLayers.Meta.Databases.AllTracks.awards.EAIdCards.Count > 0;
    }

    /// <summary>
    /// Any profile whose version differs from the client protocol counts as outdated, whether it is
    /// older or newer; a null version counts as outdated too.
    /// </summary>
    public static bool IsOutdatedByPerkTokens(Version versionOfCheckedProfile)
    {
        if (versionOfCheckedProfile == null || PLAYERDATAPackage.Instance.ClientProtocol != versionOfCheckedProfile) //when profiles are v1
            return true;

        return false;
    }
}
