namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The pilot module of a crewed craft; a craft holding one is marked as a spacecraft.
    /// </summary>
    public class GameMaster : CellModule
    {
    }
}
