using System.Collections.Generic;

/// <summary>
/// The local Photon player's reporting state.
/// </summary>
public static class PhotonPlayer
{
    /// <summary>
    /// The report reasons the local player may not choose (ReportPopup leaves them out).
    /// </summary>
    public static readonly List<int> ReportingAbuseReasons = new List<int>();
}
