using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module that players load by hand: a carryables socket that status events can name as
    /// the place an item must be inserted into or ejected from.
    /// </summary>
    public class PlayerModule : CarryablesSocket
    {
    }
}
