/*
 * Persists the latest ping to each Photon region across sessions in PlayerPrefs, with one float
 * key per region code. Pings is loaded once, when the class is first used. Save copies the values
 * of the pinged regions in the current client's region list into the fields, then writes all
 * thirteen keys and flushes. Codes, Get and Set each list the same thirteen codes, so a new region
 * needs a field, a Codes entry and a case in both switches.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

/// <summary>
/// What the Photon service keeps for the player between runs: the last ping to each region.
/// </summary>
public static class PhotonUserStorage
{
    public static readonly RegionPings Pings = RegionPings.Load();

    /// <summary>
    /// Milliseconds to each Photon region, by region code.
    /// </summary>
    public class RegionPings
    {
        private const string Prefix = "PhotonUserStorage.Pings.";

        public float asia, au, eu, hk, @in, jp, kr, pal, rue, sa, tr, us, usw;

        public static RegionPings Load()
        {
            var pings = new RegionPings();
            foreach (string code in Codes)
                pings.Set(code, PlayerPrefs.GetFloat(Prefix + code, 0f));
            return pings;
        }

        /// <summary>
        /// Although declared below Load, this array is set before Load reads it, because the
        /// runtime initialises RegionPings' static fields before their first use.
        /// </summary>
        private static readonly string[] Codes = { "asia", "au", "eu", "hk", "in", "jp", "kr", "pal", "rue", "sa", "tr", "us", "usw" };

        /// <summary>
        /// Takes the pings of the last region ping round and writes them to the preferences.
        /// </summary>
        public void Save()
        {
            var regions = PhotonNetwork.NetworkingClient?.RegionHandler?.EnabledRegions;
            // Without a networking client or region list, the stored values are rewritten
            // unchanged.
            if (regions != null)
            {
                foreach (Region region in regions)
                {
                    // A region skipped in the last ping round keeps its earlier value rather than
                    // being zeroed.
                    if (region.WasPinged)
                        Set(region.Code, region.Ping);
                }
            }

            foreach (string code in Codes)
                PlayerPrefs.SetFloat(Prefix + code, Get(code));
            PlayerPrefs.Save();
        }

        public float Get(string code)
        {
            switch (code)
            {
                case "asia": return asia;
                case "au": return au;
                case "eu": return eu;
                case "hk": return hk;
                case "in": return @in;
                case "jp": return jp;
                case "kr": return kr;
                case "pal": return pal;
                case "rue": return rue;
                case "sa": return sa;
                case "tr": return tr;
                case "us": return us;
                case "usw": return usw;
                // An unknown code reads as 0, the same as a region that was never pinged, and Set
                // ignores unknown codes.
                default: return 0f;
            }
        }

        private void Set(string code, float ping)
        {
            switch (code)
            {
                case "asia": asia = ping; break;
                case "au": au = ping; break;
                case "eu": eu = ping; break;
                case "hk": hk = ping; break;
                case "in": @in = ping; break;
                case "jp": jp = ping; break;
                case "kr": kr = ping; break;
                case "pal": pal = ping; break;
                case "rue": rue = ping; break;
                case "sa": sa = ping; break;
                case "tr": tr = ping; break;
                case "us": us = ping; break;
                case "usw": usw = ping; break;
            }
        }
    }
}
