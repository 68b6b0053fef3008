using SYSALIN.Space;

namespace SYSALIN.Objects
{
    /// <summary>
    /// A jetpack as an object of its own: it goes in and out of space with its wearer and
    /// belongs to the wearer's ship.
    /// </summary>
    public class JetPackController : AbstractEnvironmentalObject
    {
    }
}
