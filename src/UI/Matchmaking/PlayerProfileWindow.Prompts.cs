using System;
using System.Collections.Generic;
using PlatformAbstractionLayer;
using SYSALIN.Profile;

namespace UI.Matchmaking
{
    public static partial class PlayerProfileWindow
    {
        /// <summary>
        /// Asks whether to report the player; a yes sends the report.
        /// </summary>
        public static void ShowReportPlayerPrompt(string playFabID, string displayName, Platform platform, string platformID)
        {
            UIBase.Confirm($"Report {displayName}?", displayName, "Report", () =>
                HSStatics.ReportPlayer(new Dictionary<string, object>
                {
                    ["ReportedPlayFabId"] = playFabID,
                    ["ReportedPlatform"] = platform.ToString(),
                    ["ReportedPlatformId"] = platformID,
                }));
        }

        /// <summary>
        /// Asks whether to block the player; a yes puts them on the local profile's block list,
        /// then onDone runs.
        /// </summary>
        public static void ShowBlockPlayerPrompt(string playFabID, string displayName, Platform platform, string platformID, Action onDone)
        {
            UIBase.Confirm($"Block {displayName}?", displayName, "Block", () =>
            {
                PlayerProfile.Instance?.PlayerBlockList?.BlockPlayer(new BlockedPlayerEntry(playFabID, platform, new UserID(platformID), displayName, DateTime.UtcNow));
                onDone?.Invoke();
            });
        }
    }
}
