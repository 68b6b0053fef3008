namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The pilot module of an ancient craft; a craft holding one is marked as a spacecraft.
    /// </summary>
    public class AncientPilot : CellModule
    {
    }
}
