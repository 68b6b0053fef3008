namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Whether the helm works: switching it off disables the module.
    /// </summary>
    public partial class Helm
    {
        public bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }
    }
}
