using SYSALIN.Space;

namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// An object placed in space to be scanned: a tactical scan may always start on it.
    /// </summary>
    public class ScanNode : OrbitObject
    {
    }
}
