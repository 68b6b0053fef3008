using System.Linq;
using SYSALIN.Utils;

/// <summary>
/// The sector's objects seen as base objects.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The sector's space objects that are base objects, in their order.
    /// </summary>
    public IBaseObject[] IBaseObjects => spaceObjects.OfType<IBaseObject>().ToArray();
}
