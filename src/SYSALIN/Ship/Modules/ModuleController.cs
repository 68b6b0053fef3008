namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module placed on the ship by the build system: it knows the player who built it and the
    /// module library it came from.
    /// </summary>
    public class ModuleController : CellModule
    {
        public int OwnerPlayerId;

        public ModuleLibrary Library;
    }
}
