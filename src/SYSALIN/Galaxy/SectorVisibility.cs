using System;

namespace SYSALIN.Galaxy
{
    /// <summary>
    /// Visible is 0 and is the default.
    /// </summary>
    [Serializable]
    public enum SectorVisibility
    {
        Visible,            //Show the sector as visible
        VisibleUnavailable, //Show the sector as visible but greyed out and unavailable
        Hidden,             //Hide the sector
    }
}
