namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Checks on where a module sits in its ship.
    /// </summary>
    public static class CellModuleExtension
    {
        /// <summary>
        /// True when the module sits in no build socket, or sits at the top of the scene with
        /// nothing above it.
        /// </summary>
        public static bool ModuleIsDisconnectedOrIsRoot(CellModule module)
        {
            return module == null || module.ParentSocket == null || module.transform.parent == null;
        }
    }
}
