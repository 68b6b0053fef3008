using System;
using UnityEngine;

/// <summary>
/// The profile border of the menus. Its sample user is the account whose platform IDs may host
/// private games.
/// </summary>
public class ProfileBorderController : MonoBehaviour
{
    public static SampleUser sampleUser = new SampleUser();

    /// <summary>
    /// One account's IDs on each platform.
    /// </summary>
    [Serializable]
    public class SampleUser
    {
        public string SteamID;
        public string EOSID;
        public string PSNID;
    }
}
