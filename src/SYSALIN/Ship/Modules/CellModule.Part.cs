namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        private ModulePart _ctrlPart;

        /// <summary>
        /// The part this module controls: its carrier of carryable sockets.
        /// </summary>
        public ModulePart ctrlPart => _ctrlPart ??= new ModulePart(this);

        public ModulePart ParentPart => ctrlPart;
    }
}
